using UnityEngine;

/// <summary>
/// A distance marker on the track. BullMovementScript links each active marker to the next one; the marker at 100
/// metres is the line, and a bull crossing it unroped ends the round.
/// </summary>
public class DistanceTriggerScript : MonoBehaviour {

    /// <summary>
    /// In metres.
    /// </summary>
    public int currentDistance;
    public int nextDistance = 100;

    void OnTriggerEnter (Collider other) {
        if (currentDistance >= 100 && other.GetComponent<BullMovementScript>() != null) {
            CanchaManager.canchaManagerInstance.chegouNos100Metros = true;
            if (!CanchaManager.canchaManagerInstance.boiLacado) {
                CanchaManager.canchaManagerInstance.GameOver();
            }
        }
    }
}
