/*
 * Resizes this object's box collider each frame from the current player's score, always as a
 * multiple of the size captured in Start. Scores up to 75 pick a fixed factor by band. Above 75
 * the factor is a native resolution divided by the screen's long and short sides, clamped to 0.5
 * through 2. A new size is written only when the score changes, or, above 75, also when the screen
 * size changes.
 */
using UnityEngine;

public class AspasScript : MonoBehaviour {
    private BoxCollider boxCollider;

    /// <summary>
    /// Base size read once in Start; each resize multiplies this, so factors never compound.
    /// </summary>
    private Vector3 colliderSize;

    private float lastWidth;
    private float lastHeight;

    /// <summary>
    /// Starts at -1, which no score of zero or more equals, so the first Update with a score of 75
    /// or less applies its band.
    /// </summary>
    private float lastScore = -1;

    private float maxResize = 2f;

    private float minResize = 0.5f;

    void Start()
    {
        boxCollider = (BoxCollider)collider;
        colliderSize = boxCollider.size;
    }
    // Update is called once per frame
    void Update()
    {
        // w is the long side and h the short side, so the factors are the same in portrait and
        // landscape.
        float w = Mathf.Max(Screen.width, Screen.height);
        float h = Mathf.Min(Screen.width, Screen.height);

        int score = GameManager.gameManagerInstance.currentPlayer.playerScore;

        // Bands: 0 to 25 gives 3x, 26 to 50 gives 2x, 51 to 75 gives 1.5x. An unchanged score
        // fails all three tests and the last test, so nothing is written.
        if (lastScore != score && score <= 25)
        {
            lastScore = score;
            float resizeFactorHeight = 3f;
            float resizeFactorWidth = resizeFactorHeight;
            boxCollider.size = new Vector3(colliderSize.x * resizeFactorWidth, colliderSize.y * resizeFactorHeight, colliderSize.z * resizeFactorWidth);
        }
        else if (lastScore != score && score <= 50)
        {
            lastScore = score;
            float resizeFactorHeight = 2f;
            float resizeFactorWidth = resizeFactorHeight;
            boxCollider.size = new Vector3(colliderSize.x * resizeFactorWidth, colliderSize.y * resizeFactorHeight, colliderSize.z * resizeFactorWidth);
        }
        else if (lastScore != score && score <= 75)
        {
            lastScore = score;
            float resizeFactorHeight = 1.5f;
            float resizeFactorWidth = resizeFactorHeight;
            boxCollider.size = new Vector3(colliderSize.x * resizeFactorWidth, colliderSize.y * resizeFactorHeight, colliderSize.z * resizeFactorWidth);
        }
        else if (score > 75) 
        {
            // A score coming back from the bands reapplies the screen size, as a new screen size
            // does.
            if (w != lastWidth || h != lastHeight || lastScore <= 75)
            {
                lastScore = score;
                lastWidth = w;
                lastHeight = h;

                // Example: on a 1000 by 500 screen, height factor is 1000/500 = 2 and width factor
                // is 2000/1000 = 2, so the collider doubles; on 4000 by 2000 both are 0.5.
                float resizeFactorHeight = Constants.NATIVE_HEIGHT / h;
                float resizeFactorWidth = Constants.NATIVE_WIDTH / w;

                if (resizeFactorHeight < minResize) {
                    resizeFactorHeight = minResize;
                }

                if (resizeFactorHeight > maxResize)
                {
                    resizeFactorHeight = maxResize;
                }

                if (resizeFactorWidth < minResize)
                {
                    resizeFactorWidth = minResize;
                }

                if (resizeFactorWidth > maxResize)
                {
                    resizeFactorWidth = maxResize;
                }

                // x and z share the width factor, and y takes the height factor.
                boxCollider.size = new Vector3(colliderSize.x * resizeFactorWidth, colliderSize.y * resizeFactorHeight, colliderSize.z * resizeFactorWidth);
            }
        }
    }
}
