/*
 * Tweens the attached RectTransform's anchored Y to -1000 over one second.
 */
using UnityEngine;
using DG.Tweening;

public class CoinAnim : MonoBehaviour
{
    private void OnEnable()
    {
    }

    void MoveAnim()
    {
        gameObject.GetComponent<RectTransform>().DOAnchorPosY(-1000f, 1);
    }
}
