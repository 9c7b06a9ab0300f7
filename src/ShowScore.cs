/*
 * Redraws the score label every frame. When score passes GlobalModel.highGrade it adds a
 * new-record line and raises highGrade to match.
 */
using UnityEngine;

public class ShowScore : MonoBehaviour 
{
    void Update()
    {
        if (GlobalModel.score > GlobalModel.highGrade)
        {
            transform.GetComponent<UILabel>().text = "新纪录" + "\n" + GlobalModel.score.ToString();
            GlobalModel.highGrade = GlobalModel.score;
        }
        else
        {
            transform.GetComponent<UILabel>().text = GlobalModel.score.ToString();
        }
    }
}
