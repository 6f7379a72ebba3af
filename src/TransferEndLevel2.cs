/*
 * Plays a timed run of panels with no input needed: IncTrans for 3 s, then Trans1 for 8 s, Trans2
 * for 6 s and Trans3 for 3 s, then a 1 s fade that loads levelName. Releasing Return at any point
 * jumps straight to the fade. Update moves the bool phase flags forward, and OnGUI draws a box for
 * each true flag using guiColor's alpha.
 */
using UnityEngine;

public class TransferEndLevel2 : MonoBehaviour
{

    public AudioSource audio;
    private float timer;

    private bool timerReachedEnd;

    public string levelName;
    public GUISkin gameSkin;

    private Color guiColor;


    private bool fadeStart;
    private float fadeTime;

    private float breachTime;
    private bool breach;

    private float stopTransferTimer;
    private float stopTransferTimer2;
    private bool stopTransfer;

    private float incTransTimer;
    private bool incTrans;

    private float trans1Timer;
    private bool trans1;

    private float trans2Timer;
    private bool trans2;

    private float trans3Timer;
    private bool trans3;

    // Use this for initialization
    void Start()
    {
        timer = 1.0f;
        timerReachedEnd = false;
        guiColor = Color.white;
        fadeTime = 0.0f;
        fadeStart = false;
        trans1Timer = 0f;
        trans2Timer = 0f;
        trans3Timer = 0f;
        incTrans = true;
        trans1 = false;
        trans2 = false;
        trans3 = false;
        stopTransferTimer = 4;
        stopTransfer = false;
        breachTime = 3;
        breach = false;
    }

    // Update is called once per frame
    void Update()
    {
        guiColor.a = 0.8f;
        // incTransTimer is not set in Start, so it begins at its default 0. Once it is past 3 s,
        // trans1 is set again on every frame. Finished phases pass straight through in the same
        // frame, because their timers stay above their limits, so after Update only the current
        // phase is left true.
        incTransTimer += Time.deltaTime;
        if (incTransTimer > 3)
        {
            incTrans = false;
            trans1 = true;
        }
        if (trans1)
        {
            trans1Timer += Time.deltaTime;
            if (trans1Timer > 8)
            {
                trans1 = false;
                trans2 = true;
            }
        }
        if (trans2)
        {
            trans2Timer += Time.deltaTime;
            if (trans2Timer > 6)
            {
                trans2 = false;
                trans3 = true;
            }

        }
        if (trans3)
        {
            trans3Timer += Time.deltaTime;
            if (trans3Timer > 3)
            {
                trans3 = false;
                fadeStart = true;
            }
        }
        // GetKeyUp fires on release. The phase flags still advance and their panels still draw
        // beneath the fade.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            fadeStart = true;
        }

        if (fadeStart)
        {
            fadeTime += Time.deltaTime;
            // The fade alpha rises from 0 to 1 in one second, then the load is requested.
            guiColor.a = fadeTime;
            if (fadeTime > 1)
            {
                Application.LoadLevel(levelName);
            }
        }

    }

    void OnGUI()
    {
        GUI.skin = gameSkin;
        GUI.color = guiColor;
        if (incTrans)
        {
            GUI.Box(new Rect(Screen.width * 0.5f - 300, Screen.height * 0.4f, 600, 200), string.Empty, "IncTrans");

        }
        if (trans1)
        {
            GUI.Box(new Rect(Screen.width * 0.5f - 300, Screen.height * 0.4f, 600, 200), string.Empty, "Trans1");

        }
        if (trans2)
        {
            GUI.Box(new Rect(Screen.width * 0.5f - 330, Screen.height * 0.4f, 660, 200), string.Empty, "Trans2");

        }
        if (trans3)
        {
            GUI.Box(new Rect(Screen.width * 0.5f - 350, Screen.height * 0.4f, 700, 100), string.Empty, "Trans3");

        }


        // stopTransfer is never set in this class, so Loading shows beside every phase panel until
        // the fade begins.
        if (fadeStart == false && stopTransfer == false)
        {
            GUI.Box(new Rect(Screen.width * 0.5f - 200, Screen.height * 0.4f, 400, 120), string.Empty, "Loading");
        }
        if (stopTransfer)
        {
            GUI.Box(new Rect(Screen.width * 0.5f - 250, Screen.height * 0.4f, 500, 200), string.Empty, "StopTransmission");
        }
        if (fadeStart == true)
        {
            GUI.Box(new Rect(-1, -1, Screen.width + 10, Screen.height + 10), string.Empty, "Fade");
        }
        GUI.color = Color.white;
    }
}
