/*
 * Moves a bull through the arena with a CharacterController, fleeing the target transform and
 * heading for a waypoint. Start picks distance markers for the player's score, a random hide
 * texture and one of six horn objects, and sets clip speeds. Each Update, while CanchaManager has
 * the gate open and the round unfinished, chooses a clip and a MovementState from the distance to
 * the target. After the 100-metre flag it instead runs to the waypoint and ends the round on
 * arrival. Move turns toward a heading chosen by the state and eases a speed multiplier toward
 * that state's value before calling SimpleMove.
 */
using UnityEngine;

/// <summary>
/// None and Stopped have no case in GetVelocityMultByState, so both map to a multiplier of 1.0.
/// </summary>
public enum MovementState {
    None,
    RunningAway,
    RunningAwayToWaypoint,
    WalkingAwayToWaypoint,
    WalkingToWaypoint,
    Stopped,
    RunningToTheEnd
}
//To use this controller, add a character controller to the "cow" object, and attach this script to it. 
//Any other components that are required will be added automatically.
[RequireComponent(typeof(CharacterController))]

public class BullMovementScript : MonoBehaviour {

    /// <summary>
    /// Base speed; Move multiplies it by currentVelocityMult.
    /// </summary>
    public float moveSpeed = 4.0f;
    public float turnSpeed = 2.0f;
    /// <summary>
    /// Update tests these in ascending order, so they must satisfy closeRange &lt; normalRange &lt;
    /// farRange, or the later bands can never be reached.
    /// </summary>
    public float closeRange = 5.0f;
    public float normalRange = 10.0f;
    public float farRange = 20.0f;


    private CharacterController controllerRef;

    private Transform bullTransformRef;
    public Transform targetTransformRef;
    public Transform waypointTransformRef;
    /// <summary>
    /// Start overwrites this with the ThirdPersonController found on targetTransformRef, replacing
    /// any value set in the inspector.
    /// </summary>
    public ThirdPersonController gauchoControllerRef;

    private float distance;

    /// <summary>
    /// State whose multiplier was last fully reached; Move compares against it to decide whether to
    /// ramp up or down.
    /// </summary>
    private MovementState lastState;
    private MovementState currentState;
    /// <summary>
    /// Starts at 0, so the bull begins from rest.
    /// </summary>
    private float currentVelocityMult;

    /// <summary>
    /// Markers kept for the current difficulty, in the same order as marcadoresDeDistancia.
    /// </summary>
    private GameObject[] marcadoresNovos;

    public GameObject[] marcadoresDeDistancia;
    public GameObject marcadorInicial;

    private int quantidadeMarcadores;

	void Start () {
        bullTransformRef = transform;
        // Runs before anything else in Start and reads the score from GameManager, so GameManager
        // must already exist.
        StartDifficultyLevelLogic();
        Random.seed = (int)(Time.realtimeSinceStartup * 123);

        // The integer Range excludes its upper bound, so this picks 1 to 13, padded to two digits,
        // e.g. 7 becomes "07".
        Texture2D boiTexture = Resources.Load("touro color " + Random.Range(1, 14).ToString("00")) as Texture2D;
        bullTransformRef.FindChild("low").renderer.material.mainTexture = boiTexture;
        
        GameObject[] listaAspas = new GameObject[6];

        // Every one of aspas_1 to aspas_6 is found and hidden, so exactly one stays visible after
        // the pick below; if one of the names is not found, Find returns null and SetActive
        // throws.
        for (int i = 0; i < 6; i++) 
        {
            string objName = "aspas_" + (i + 1);
            listaAspas[i] = GameObject.Find(objName);
            listaAspas[i].SetActive(false);    
        }

        Random.seed = (int)(Time.realtimeSinceStartup * 234);
        // The upper bound is exclusive, so any of the six indices 0 to 5 can be picked.
        listaAspas[Random.Range(0, 6)].SetActive(true);

        controllerRef = GetComponent<CharacterController>();
        gauchoControllerRef = targetTransformRef.gameObject.GetComponent<ThirdPersonController>();
        // Both states are Stopped and the multiplier is 0, so the first Move's ramp starts from a
        // standstill.
        lastState = MovementState.Stopped;
        currentState = MovementState.Stopped;
        currentVelocityMult = 0;

        // Clips for closer ranges play faster.
        animation["corridaBoi Cabeca Baixa"].speed = 1.7f;
        animation["corridaBoi Cabeca Baixa Media"].speed = 1.6f;
        animation["corridaBoi Cabeca Alta"].speed = 1.5f;
        animation["corridaBoi"].speed = 1.4f;

	}
                
	void Update () {

        if (CanchaManager.canchaManagerInstance.portaoAberto && !CanchaManager.canchaManagerInstance.finalizou)
        {
            float waypointDistance = Vector3.Distance(waypointTransformRef.position, bullTransformRef.position);
            if (CanchaManager.canchaManagerInstance.chegouNos100Metros)
            {
                // Arrival is within 0.5 units of the waypoint, or the gaucho's own flag; the bull
                // idles, the gaucho's audio is stopped and the round is handed to FinalizarLacada.
                if (waypointDistance <= 0.5f || gauchoControllerRef.chegouNoWaypoint)
                {
                    animation.CrossFade("idleBoi");
                    gauchoControllerRef.stopAudio = true;
                    CanchaManager.canchaManagerInstance.FinalizarLacada();
                }
                else
                {
                    animation.CrossFade("corridaBoi Cabeca Baixa");
                    Move(MovementState.RunningToTheEnd);
                    float gauchoDistance = Vector3.Distance(waypointTransformRef.position, targetTransformRef.position);
                    // Clears esperaBoi on the gaucho as soon as the bull is nearer the waypoint
                    // than the gaucho is.
                    if (waypointDistance < gauchoDistance)
                    {
                        gauchoControllerRef.esperaBoi = false;
                    }
                }
            }
            else
            {
                //Equipe: aqui vai pegar o target como referencia de distancia
                distance = Vector3.Distance(targetTransformRef.position, bullTransformRef.position);
                // With the default ranges 5, 10 and 20, distance 3 gives RunningAway, 7 gives
                // RunningAwayToWaypoint, 15 gives WalkingAwayToWaypoint and 25 gives
                // WalkingToWaypoint.
                if (waypointDistance <= 0.5f)
                {
                    // Move is not called in this case, so the controller is not moved this frame.
                    animation.CrossFade("idleBoi");
                }
                else if (distance < closeRange)
                {
                    animation.CrossFade("corridaBoi Cabeca Baixa");
                    Move(MovementState.RunningAway);
                }
                else if (distance < normalRange)
                {
                    animation.CrossFade("corridaBoi Cabeca Baixa Media");
                    Move(MovementState.RunningAwayToWaypoint);
                }
                else if (distance < farRange)
                {
                    animation.CrossFade("corridaBoi Cabeca Alta");
                    Move(MovementState.WalkingAwayToWaypoint);
                }
                else
                {
                    animation.CrossFade("corridaBoi");
                    Move(MovementState.WalkingToWaypoint);
                }
            }
        }
	}

    void Move(MovementState state)
    {
        // Default heading is the current facing, so the obstacle test below looks straight ahead.
        Vector3 rotateVector = bullTransformRef.forward;
        Vector3 headRotateVector = new Vector3();
        RaycastHit hit;
        // If anything lies within 5 units straight ahead, headRotateVector points at the waypoint
        // and replaces the state's heading further down; otherwise it stays zero.
        if (Physics.Raycast(bullTransformRef.position, rotateVector, out hit, 5))
        {
             headRotateVector = waypointTransformRef.position - bullTransformRef.position;
        }
        switch (state)
        {
            case MovementState.RunningAway:
            {
                //Pegando o invertido pra fazer a correcao de movimento
                Vector3 awayFromTarget = targetTransformRef.position - bullTransformRef.position;
                Vector3 toWaypoint = waypointTransformRef.position - bullTransformRef.position;
                // Negating x and z while keeping y points the vector from the target through the
                // bull on the ground plane.
                awayFromTarget = new Vector3(awayFromTarget.x * -1, awayFromTarget.y, awayFromTarget.z * -1);
                // Rotates the sum of the away and waypoint directions halfway toward pure away.
                // Example: if the sum is 60 degrees from away, the result is 30 degrees from each.
                // A magnitude delta of 0 keeps the sum's length.
                var angle = Vector3.Angle(awayFromTarget + toWaypoint, awayFromTarget);
                rotateVector = Vector3.RotateTowards(awayFromTarget + toWaypoint, awayFromTarget, angle * 0.50f * Mathf.Deg2Rad, 0.0f);
                break;
            }
            case MovementState.RunningAwayToWaypoint:
            {
                Vector3 awayFromTarget = targetTransformRef.position - bullTransformRef.position;
                Vector3 toWaypoint = waypointTransformRef.position - bullTransformRef.position;
                awayFromTarget = new Vector3(awayFromTarget.x * -1, awayFromTarget.y, awayFromTarget.z * -1);
                // Starts from the waypoint direction and turns halfway toward the sum, so this
                // state leans toward the waypoint more than RunningAway does.
                var angle = Vector3.Angle(toWaypoint, awayFromTarget + toWaypoint);
                rotateVector = Vector3.RotateTowards(toWaypoint, awayFromTarget + toWaypoint, angle * 0.50f * Mathf.Deg2Rad, 0.0f);
                break;
            }
            // These three states all head straight for the waypoint and differ only in their speed
            // multiplier.
            case MovementState.WalkingAwayToWaypoint:
                rotateVector = waypointTransformRef.position - bullTransformRef.position;
                break;
            case MovementState.WalkingToWaypoint:
                rotateVector = waypointTransformRef.position - bullTransformRef.position;
                break;
            case MovementState.RunningToTheEnd:
                rotateVector = waypointTransformRef.position - bullTransformRef.position;
                break;
            
        }

        // An obstacle ahead overrides every state's heading with the direct waypoint direction.
        if (headRotateVector != Vector3.zero)
        {
            rotateVector = headRotateVector;
        }

        // lastState catches up to currentState only once the multiplier equals the new target, so
        // oldVelocityMult stays at the last fully reached value while a ramp is in progress.
        currentState = state;
        float newVelocityMult = GetVelocityMultByState(currentState);
        if (currentVelocityMult == newVelocityMult) {
            lastState = currentState; 
        }
        float oldVelocityMult = GetVelocityMultByState(lastState);

        // The multiplier moves one unit per second toward the target and is clamped at it.
        // Example: from WalkingToWaypoint at 1.0 to RunningAway at 2.0 takes about a second. If an
        // interrupted ramp has already passed the new target, it snaps to that target.
        if (newVelocityMult > oldVelocityMult) {
            if (currentVelocityMult >= newVelocityMult) {
                currentVelocityMult = newVelocityMult;
            } else {
                currentVelocityMult = currentVelocityMult + Time.deltaTime;
                if (currentVelocityMult > newVelocityMult) {
                    currentVelocityMult = newVelocityMult;
                }
            }
        } else if (newVelocityMult < oldVelocityMult) {
            if (currentVelocityMult <= newVelocityMult) {
                currentVelocityMult = newVelocityMult;
            } else {
                currentVelocityMult = currentVelocityMult - Time.deltaTime;
                if (currentVelocityMult < newVelocityMult) {
                    currentVelocityMult = newVelocityMult;
                }
            }
        } else {
            // Equal targets snap at once. Example: the first Move from Stopped, whose multiplier
            // is 1.0, into WalkingToWaypoint jumps straight from 0 to 1.0, while RunningAway
            // climbs from 0.
            currentVelocityMult = newVelocityMult;
        }


        // Slerp covers a fixed fraction of the remaining angle each frame, so the turn slows as
        // the bull nears its heading.
        bullTransformRef.rotation = Quaternion.Slerp(bullTransformRef.rotation, Quaternion.LookRotation(rotateVector), turnSpeed * Time.deltaTime);
        // SimpleMove takes a speed in units per second and applies gravity itself; e.g.
        // RunningAway at full ramp moves 4 * 2 = 8 units per second.
        controllerRef.SimpleMove(bullTransformRef.forward * moveSpeed * currentVelocityMult);
    }

    private float GetVelocityMultByState(MovementState state) {
        float multiplier = 1.0f;
        switch (state) {
        case MovementState.RunningAway:
            multiplier = 2.0f;
            break;
        case MovementState.RunningAwayToWaypoint:
            multiplier = 1.67f;
            break;
        case MovementState.WalkingAwayToWaypoint:
            multiplier = 1.33f;
            break;
        case MovementState.WalkingToWaypoint:
            multiplier = 1.00f;
            break;
        case MovementState.RunningToTheEnd:
            multiplier = 1.75f;
            break;
        }
        return multiplier;
    }

    /// <summary>
    /// Below score 20 keeps markers 20, 50 and 80; below 40 keeps 20, 40, 60 and 80; below 60 keeps
    /// 10, 30, 50, 70 and 90; at 60 or more keeps the inspector list unchanged. Kept markers are
    /// chained through nextDistance, and the initial marker is pointed at the first of them.
    /// </summary>
    private void StartDifficultyLevelLogic()
    {
        quantidadeMarcadores = marcadoresDeDistancia.Length;
        bool usaMarcadoresCustomizados = false;
        int score = GameManager.gameManagerInstance.currentPlayer.playerScore;
        int[] distanciasMarcadores = new int[1];
        int quantidadeMarcadoresFinais = 1;
        if (score < 20)
        {
            quantidadeMarcadoresFinais = 3;
            distanciasMarcadores = new int[quantidadeMarcadoresFinais];
            distanciasMarcadores[0] = 20;
            distanciasMarcadores[1] = 50;
            distanciasMarcadores[2] = 80;
            usaMarcadoresCustomizados = true;
        }
        else if (score < 40)
        {
            quantidadeMarcadoresFinais = 4;
            distanciasMarcadores = new int[quantidadeMarcadoresFinais];
            distanciasMarcadores[0] = 20;
            distanciasMarcadores[1] = 40;
            distanciasMarcadores[2] = 60;
            distanciasMarcadores[3] = 80;
            usaMarcadoresCustomizados = true;
        }
        else if (score < 60)
        {
            quantidadeMarcadoresFinais = 5;
            distanciasMarcadores = new int[quantidadeMarcadoresFinais];
            distanciasMarcadores[0] = 10;
            distanciasMarcadores[1] = 30;
            distanciasMarcadores[2] = 50;
            distanciasMarcadores[3] = 70;
            distanciasMarcadores[4] = 90;
            usaMarcadoresCustomizados = true;
        }
        
        if (usaMarcadoresCustomizados)
        {
            marcadoresNovos = new GameObject[quantidadeMarcadoresFinais];
            int count = 0;
            // The inspector array must hold exactly one marker for each wanted distance. Too few
            // leaves null slots that the chaining loop dereferences, and too many overruns
            // marcadoresNovos.
            for (var i = 0; i < quantidadeMarcadores; i++)
            {
                var marcador = marcadoresDeDistancia[i];

                int currentDistanceOnName = GetDistanceFromName(marcador.name);

                bool shouldActive = false;

                for (int j = 0; j < quantidadeMarcadoresFinais; j++)
                {
                    if (currentDistanceOnName == distanciasMarcadores[j])
                    {
                        shouldActive = true;
                        break;
                    }
                }

                if (!shouldActive)
                {
                    marcador.SetActive(false);
                }
                else
                {
                    marcadoresNovos[count] = marcador;
                    count++;
                }
            }

            //After this, reorder the triggers
            for (int i = 0; i < quantidadeMarcadoresFinais; i++)
            {
                DistanceTriggerScript trigger = marcadoresNovos[i].transform.GetComponent<DistanceTriggerScript>();
                int nextDistance = 0;
                if (i == (quantidadeMarcadoresFinais - 1))
                {
                    // The last kept marker points at 100; e.g. at score 30 the chain is 20, 40,
                    // 60, 80, then 100.
                    nextDistance = 100;
                }
                else
                {
                    // The next distance comes from the next marker's currentDistance field, not
                    // from its name.
                    nextDistance = marcadoresNovos[i + 1].transform.GetComponent<DistanceTriggerScript>().currentDistance;
                }

                trigger.nextDistance = nextDistance;
            }
        }
        else
        {
            // At score 60 or more no marker is hidden and the existing nextDistance values are
            // left as set.
            marcadoresNovos = marcadoresDeDistancia;
        }

        //Finalizacao do calculo da distancia do primeiro marcador
        var markerFirstDistance = marcadoresNovos[0].transform.GetComponent<DistanceTriggerScript>();
        // Example: at score 50 the initial marker's nextDistance becomes the first kept marker's
        // currentDistance, 10 when that marker's field agrees with its name.
        DistanceTriggerScript markerBlockDistance = marcadorInicial.transform.GetComponent<DistanceTriggerScript>();
        markerBlockDistance.nextDistance = markerFirstDistance.currentDistance;
    }

    private int GetDistanceFromName(string objectName)
    {
        // Only the first two characters are parsed: "20m" gives 20, while "5m" fails and gives 0,
        // which matches no wanted distance, so that marker is hidden. A name shorter than two
        // characters makes Substring throw.
        var substringMarker = objectName.Substring(0, 2);
        int result;
        return int.TryParse(substringMarker, out result) ? result : 0;
    }
}
