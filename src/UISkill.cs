/*
 * Refreshes the skill buttons by briefly enabling each one, which runs its components' OnEnable,
 * then hiding it again.
 */
using UnityEngine;

public class UISkill : MonoBehaviour
{
    public GameObject[] btnSkillGroup;
    void ButtonRefresh() 
    {
        //스킬 버튼을 갱신시킨다
        for (int i = 0; i < btnSkillGroup.Length; i++) 
        {
            //onEnable 사용
            btnSkillGroup[i].SetActive(true);
            btnSkillGroup[i].SetActive(false);
        }
    }
}
