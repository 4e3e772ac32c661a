using UnityEngine;

/// <summary>
/// The lasso's rope. Once startThrow is set it stretches from its own position toward its target, targetPos on a
/// miss and else the bull, never longer than MAX_ROPE_LENGTH. After a catch it stays on the bull, and it breaks when
/// the bull gets farther than MAX_ROPE_LENGTH away before the round finishes.
/// </summary>
public class ExtendRopeScript : MonoBehaviour {

    public bool startThrow = false;
    public bool miss = false;
    public Vector3 targetPos;
    public Transform boiTransformRef;
    /// <summary>
    /// Units per second.
    /// </summary>
    public float extendSpeed = 30f;
    private float ropeLength = 0;

    private bool noBoi = false;
    private bool rompido = false;

    void Update () {
        if (!startThrow || rompido) {
            return;
        }
        Vector3 target = miss ? targetPos : boiTransformRef.position;
        float distance = Vector3.Distance(transform.position, target);
        if (noBoi && distance > Constants.MAX_ROPE_LENGTH && !CanchaManager.canchaManagerInstance.finalizou) {
            rompido = true;
            GameManager.gameManagerInstance.currentPlayer.lacoRompido = true;
            CanchaManager.canchaManagerInstance.GameOver();
            return;
        }
        ropeLength = Mathf.Min(Mathf.Min(ropeLength + extendSpeed * Time.deltaTime, distance), Constants.MAX_ROPE_LENGTH);
        noBoi = noBoi || (!miss && ropeLength >= distance);
        transform.rotation = Quaternion.LookRotation(target - transform.position);
    }
}
