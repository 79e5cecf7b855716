/*
 * Holds per-level data read by GameManager1: vehicle spawn points whose names index its
 * otherVehicles, ordered objectives, timer length, and the intro animation with its length in
 * seconds.
 */
using UnityEngine;
public class LevelStats : MonoBehaviour
{
    public Transform playerStartingPos;
    public Transform[] otherVehiclePos;
    public GameObject[] levelObjectives;	
    public int levelPoints;
    public float levelTime;
    public GameObject levelAnim;
    public float animLength;
}
