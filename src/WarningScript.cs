/*
 * Displays a warning whose sprite and text toggle visibility about once a second, and destroys its
 * own object after five seconds. Start fixes its scale and, while lives remain, calls
 * stopMusic(2.0f) and plays the warning sound. Pausing freezes both timers.
 */
using UnityEngine;

public class WarningScript : MonoBehaviour
{
    public tk2dTextMesh warning;

    float timeCur;

    float timeMax = 5.0f;

    float timeCurBlink;

    float timeBlinkMax = 1.0f;
    // Use this for initialization
    void Start ()
    {
        timeCur = 0.0f;
    
        timeCurBlink = 0.0f;

        ConfigManager.Instance.fixScale(transform);
    
        if(GameManagerScript.Instance.nbLife > 0)
        {
            SoundManager.Instance.stopMusic(2.0f);

            SoundManager.Instance.playSound(SoundType.Warning);
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
        if(GameManagerScript.Instance.pause)
        {
            return;
        }
    
        timeCur += Time.deltaTime;

        timeCurBlink += Time.deltaTime;

        if(timeCurBlink > timeBlinkMax)
        {
            gameObject.renderer.enabled = !gameObject.renderer.enabled;

            warning.renderer.enabled = !warning.renderer.enabled;

            // Sound plays only when the sprite turns visible, so about every two seconds, and
            // never once lives reach zero.
            if(GameManagerScript.Instance.nbLife > 0 && gameObject.renderer.enabled)
            {
                SoundManager.Instance.playSound(SoundType.Warning);
            }

            // Reset to zero rather than subtracting, so any overshoot past one second is dropped.
            timeCurBlink = 0.0f;
        }

        if(timeCur > timeMax)
        {
            Destroy(gameObject);
        }
    }
}
