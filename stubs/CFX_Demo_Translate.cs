// Stand-in for the effect pack's CFX_Demo_Translate script: only its `enabled` switch is used here.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
