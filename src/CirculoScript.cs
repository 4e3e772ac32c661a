/*
 * Fades this object's colour between translucent green and translucent red using a timer t that
 * moves one unit per second: toward green while source and target are within MAX_THROW_DISTANCE,
 * toward red beyond it.
 */
using UnityEngine;

public class CirculoScript : MonoBehaviour
{

    public GameObject source;
    public GameObject target;
    private float t;

    Color colorStart = new Color(0, 1, 0, 0.25f);
    Color colorEnd = new Color(1, 0, 0, 0.25f);

    private void Update()
    {
        var distance = Vector3.Distance(source.transform.position, target.transform.position);
        var maxDistance = Constants.MAX_THROW_DISTANCE;
        // t can pass 0 or 1 by one frame's step, but Color.Lerp clamps it.
        if (t >= 0 && distance <= maxDistance)
        {
            t -= 1.0f * Time.deltaTime;
            renderer.material.color = Color.Lerp(colorStart, colorEnd, t);
        }
        else if (t <= 1 && distance > maxDistance)
        {
            t += 1.0f * Time.deltaTime;
            renderer.material.color = Color.Lerp(colorStart, colorEnd, t);
        }
    }
}
