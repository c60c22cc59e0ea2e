/*
 * An empty behaviour: it only gives the ruler's missionObserver field a component to hold.
 */
using UnityEngine;

public class MissionObserver : MonoBehaviour
{
}
