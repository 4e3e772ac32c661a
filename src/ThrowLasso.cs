/*
 * The throw's target comes from a raycast through the release point that prefers a cerrada-tagged
 * hit, then julgada, then ground. A scored hit shows a delayed localized message, starts the throw
 * animation and rope, and reports the catch to CanchaManager. A ground hit sends the rope to the
 * hit point as a miss. After any throw, throwLaco blocks further throws, and finished stops the
 * repeating lasso sound.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Reads one release per frame from touch or mouse, and while the game is Playing turns it into a
/// single lasso throw.
/// </summary>
public class ThrowLasso : MonoBehaviour {
    #region LASSO_VARIABLES
    private ExtendRopeScript extendRopeScript;
    public GameObject ropeGO;
    public Transform lacoWin;
    public Transform lacoSpot;
    public AudioClip lacoSound;
    public GameObject lacadaLabelGo;

    /// <summary>
    /// Accumulates time between repeats of lacoSound until finished becomes true.
    /// </summary>
    private float timer = 0;
    private bool finished = false;
    private bool throwLaco = false;
    #endregion

    #region UNITERY
    private void Start () {
        extendRopeScript = ropeGO.GetComponent<ExtendRopeScript>();
        lacoSpot.audio.pitch = 1;
        lacoSpot.audio.loop = true;
    }

    private void Update () {
        // Above 0.7 seconds the clip plays again and the timer resets; that frame adds no
        // deltaTime.
        if(timer > .7 && !finished){
            lacoSpot.audio.PlayOneShot(lacoSound);
            timer = 0;
        }else if(!finished){
            timer += Time.deltaTime;
        }
        Vector3 touchPosition = Vector3.zero;
        // When several touches end in the same frame, the last one's position wins.
        for(int i = 0; i < Input.touchCount; i++){
            Touch touch = Input.GetTouch(i);
            if(touch.phase == TouchPhase.Ended){
                touchPosition = touch.position;
            }
        }
        // The mouse is read only when no touch ended; Vector3.zero stands for no release this
        // frame.
        if(Input.GetMouseButtonUp(0) && touchPosition == Vector3.zero){
            touchPosition = Input.mousePosition;
        }
        if(!throwLaco && (GameManager.gameManagerInstance.gameState == GameState.Playing) && touchPosition != Vector3.zero){
            Vector3 viewportPoint = Camera.main.ScreenToViewportPoint(touchPosition);
            // Releases in the bottom-left region are ignored: (0.1, 0.2) is rejected because both
            // coordinates fall below the limits, while (0.1, 0.5) passes.
            if(viewportPoint.x >= 0.30f || viewportPoint.y >= 0.40f){
                Ray ray = Camera.main.ScreenPointToRay(touchPosition);
                RaycastHit hit = GetHit(ray);
                // A hit farther than MAX_THROW_DISTANCE from the rope counts as nothing, so a
                // later release can still throw.
                if(hit.collider != null && (Vector3.Distance(ropeGO.transform.position, hit.point) <= Constants.MAX_THROW_DISTANCE)){
                    if(hit.collider.tag.Equals(Constants.TAG_NAME_CERRADA)){
                        StartCoroutine(ShowMessage(Localization.instance.Get(Constants.MSG_CERRADA)));
                        throwLaco = true;
                        GetComponent<ThirdPersonController>().lacar();
                        extendRopeScript.startThrow = true;
                        CanchaManager.canchaManagerInstance.Cerrada();
                        lacoWin.audio.Play();
                    }else if(hit.collider.tag.Equals(Constants.TAG_NAME_JULGADA)){
                        StartCoroutine(ShowMessage(Localization.instance.Get(Constants.MSG_JULGADA)));
                        throwLaco = true;
                        GetComponent<ThirdPersonController>().lacar();
                        extendRopeScript.startThrow = true;
                        CanchaManager.canchaManagerInstance.Julgada();
                        lacoWin.audio.Play();
                    }else if(hit.collider.tag.Equals(Constants.TAG_NAME_CHAO)){
                        throwLaco = true;
                        GetComponent<ThirdPersonController>().lacar();
                        extendRopeScript.miss = true;
                        extendRopeScript.targetPos = hit.point;
                        extendRopeScript.startThrow = true;
                        this.audio.Stop();
                    }
                    // GetHit returns only hits carrying one of the three tags, so reaching this
                    // line means a throw was made. The lasso sound stops looping and plays once
                    // more at pitch 0.75.
                    finished = true;
                    lacoSpot.audio.pitch = .75f;
                    lacoSpot.audio.loop = false;
                    lacoSpot.audio.PlayOneShot(lacoSound);
                }
            }
        }
    }
    #endregion

    private IEnumerator ShowMessage (string msg) {
        // The message appears half a second after the throw starts.
        yield return new WaitForSeconds(.5f);
        lacadaLabelGo.GetComponent<UILabel>().text = msg;
        lacadaLabelGo.SetActive(true);
    }
    
    private RaycastHit GetHit (Ray ray) {
        // Every collider along the ray is checked, so a cerrada hit wins even if a julgada or
        // ground collider was also hit.
        RaycastHit[] hits = Physics.RaycastAll(ray);
        RaycastHit julgada = new RaycastHit();
        RaycastHit chao = new RaycastHit();
        foreach(RaycastHit hit in hits){
            // A cerrada hit returns at once; among several julgada or ground hits, the last one
            // seen is kept.
            if(hit.collider.tag.Equals(Constants.TAG_NAME_CERRADA)){
                return hit;
            }else if(hit.collider.tag.Equals(Constants.TAG_NAME_JULGADA)){
                julgada = hit;
            }else if(hit.collider.tag.Equals(Constants.TAG_NAME_CHAO)){
                chao = hit;
            }
        }
        if(julgada.collider != null){
            return julgada;
        }
        // With no tagged hit, the default RaycastHit has a null collider, which Update treats as
        // no target.
        return chao;
    }
}
