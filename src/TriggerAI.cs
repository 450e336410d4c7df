/*
 * Links a trigger to the AI_Car whose Reset flag CarDriver switches.
 */
using UnityEngine;

public class TriggerAI : MonoBehaviour
{
    public AI_Car AICAR;
}
