/*
 * Acts as a mission trigger in the world: when a collider tagged Player enters, it passes its
 * description and level index to GameManager1.instance, which opens the matching dialog.
 */
using UnityEngine;

public class LevelSpot : MonoBehaviour
{
    public string MissionDesc;
    public int LinkedLevel;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameManager1.instance.ShowMissionStatement(MissionDesc, LinkedLevel);
        }
    }

}
