using UnityEngine;

/// <summary>
/// The rider. From the gate opening until the round finishes it gallops after the bull; after the 100 metre line it
/// rides to the waypoint, standing still while esperaBoi is set.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class ThirdPersonController : MonoBehaviour {

    public Transform boiTransformRef;
    public Transform waypointTransformRef;

    /// <summary>
    /// Per second. Faster than the bull flees from a rider 5 to 20 units behind, so the rider comes within throwing
    /// range.
    /// </summary>
    public float runSpeed = 7.0f;
    /// <summary>
    /// Cleared by BullMovementScript once the bull is nearer the waypoint than the rider.
    /// </summary>
    public bool esperaBoi = true;
    public bool chegouNoWaypoint = false;
    public bool stopAudio = false;

    private CharacterController controllerRef;

    void Start () {
        controllerRef = GetComponent<CharacterController>();
    }

    void Update () {
        if (stopAudio) {
            audio.Stop();
        }
        CanchaManager cancha = CanchaManager.canchaManagerInstance;
        if (!cancha.portaoAberto || cancha.finalizou || chegouNoWaypoint) {
            return;
        }
        Vector3 target = boiTransformRef.position;
        if (cancha.chegouNos100Metros) {
            if (esperaBoi) {
                return;
            }
            target = waypointTransformRef.position;
            if (Vector3.Distance(target, transform.position) <= 1f) {
                chegouNoWaypoint = true;
                return;
            }
        }
        Vector3 direction = target - transform.position;
        direction.y = 0;
        transform.rotation = Quaternion.LookRotation(direction);
        controllerRef.SimpleMove(direction.normalized * runSpeed);
    }

    /// <summary>
    /// Plays the throw.
    /// </summary>
    public void lacar () {
        animation.Play("lacar");
    }
}
