/*
 * Runs an end-of-level sequence of GUI panels and particle changes as a chain of bool phases in
 * Update, each handing over to the next when its timer runs out or Return is pressed. The order is
 * Loading (3 s), breach (1 s), StopTransmission (3 s), IncTrans (2 s), then three Trans panels.
 * After those comes an outro that starts the subtitle script, part4 and audio and moves particles
 * for 7 s. A 1 s fade then loads levelName. guiColor is shared: Update sets its alpha and OnGUI
 * draws every box with it.
 */
using UnityEngine;

public class TransferEndLevel : MonoBehaviour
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
    private bool outro;
    private bool outroFirstFrame;

    private float finalTimer;

    public ParticleSystem part1;
    public ParticleSystem part2;
    public ParticleSystem part3;
    public ParticleSystem part4;

    private bool transferring;

    public GameObject subtitle;

    // Use this for initialization
    void Start()
    {
        // The subtitle outro stays off until startOutro enables it. subtitle must carry an
        // OutroScript.
        subtitle.GetComponent<OutroScript>().enabled = false;
        timer = 0f;
        timerReachedEnd = false;
        guiColor = Color.white;
        fadeTime = 0.0f;
        fadeStart = false;
        trans1Timer = 0f;
        trans2Timer = 0f;
        trans3Timer = 0f;
        incTrans = false;
        trans1 = false;
        trans2 = false;
        trans3 = false;
        // stopTransferTimer sets the breach phase to 1 s, stopTransferTimer2 the stop phase to 3
        // s, incTransTimer the IncTrans phase to 2 s, and breachTime the Loading phase to 3 s.
        stopTransferTimer = 1;
        stopTransferTimer2 = 3;
        stopTransfer = false;
        incTransTimer = 2;
        breachTime = 3;
        breach = false;
        transferring = true;
        part1.Play();
        part2.Play();
        part3.Stop();
        part4.Stop();
        outro = false;
        outroFirstFrame = true;
        finalTimer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame starts from 0.8 alpha; the phase blocks below may overwrite it, and the fade
        // writes last, so the fade wins.
        guiColor.a = 0.8f;
        if (transferring)
        {
            // The timer bounces between 0 and 1, so the Loading alpha falls and rises over about a
            // second each way; starting from 0, the first frame dips just below 0 and flips to
            // rising.
            if (timerReachedEnd == false)
            {
                timer -= Time.deltaTime;
                guiColor.a = timer;
                if (timer <= 0)
                {
                    timerReachedEnd = true;
                }
            }

            // This is not an else, so on the frame the flag flips this block also runs and undoes
            // that frame's step.
            if (timerReachedEnd == true)
            {
                timer += Time.deltaTime;
                guiColor.a = timer;
                if (timer > 1)
                {
                    timerReachedEnd = false;
                }
            }
            breachTime -= Time.deltaTime;
            if (breachTime < 0)
            {
                transferring = false;
                breach = true;
            }
        }

        // Breaching
        if (breach)
        {
            // startBreach is called on every breach frame, not once.
            startBreach();
                stopTransferTimer -= Time.deltaTime;
            if (stopTransferTimer < 0)
            {
                stopTransfer = true;
                breach = false;
            }
        }
        if (stopTransfer)
        {
            // part1 is paused again on each frame of this phase while OnGUI shows
            // StopTransmission.
            startStopTransfer();
            stopTransferTimer2 -= Time.deltaTime;
            if (stopTransferTimer2 < 0)
            {
                stopTransfer = false;
                incTrans = true;
            }
        }
        if (incTrans)
        {
            incTransTimer -= Time.deltaTime;
            if (incTransTimer < 0)
            {
                incTrans = false;
                trans1 = true;
            }
        }
        // Each Trans panel ignores Return until it has been up more than 1 s. Because the next
        // panel's timer starts at 0, one press cannot pass two panels in the same frame.
        if (trans1)
        {
            trans1Timer += Time.deltaTime;
            if (trans1Timer > 1)
            {
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    trans1 = false;
                    trans2 = true;
                }
            }
        }
        if (trans2)
        {
            trans2Timer += Time.deltaTime;
            if (trans2Timer > 1)
            {
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    trans2 = false;
                    trans3 = true;
                }
            }

        }
        if (trans3)
        {
            trans3Timer += Time.deltaTime;
            if (trans3Timer > 1)
            {
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    trans3 = false;
                    outro = true;
                }
            }
        }
        if (outro)
        {
            // outroFirstFrame limits startOutro to the first outro frame.
            if (outroFirstFrame)
            {
                startOutro();
            }
            outroFirstFrame = false;
            // During the outro, part1 and part3 move left at 50 units per second. After 7 s the
            // fade starts, and they keep moving during it.
            part1.transform.Translate(Vector3.left * 50 * Time.deltaTime);
            part3.transform.Translate(Vector3.left * 50 * Time.deltaTime);
            finalTimer += Time.deltaTime;
            if (finalTimer > 7)
            {
                fadeStart = true;
            }
        }
        if (fadeStart)
        {
            // Fade alpha climbs from 0 to 1 over one second, and the level load is requested once
            // it passes 1.
            fadeTime += Time.deltaTime;
            guiColor.a = fadeTime;
            if (fadeTime > 1)
            {
                Application.LoadLevel(levelName);
            }
        }

    }

    void startBreach()
    {
        part2.Stop();
        part3.Play();
    }

    void startStopTransfer()
    {
        part1.Pause();
    }
    void startOutro()
    {
        subtitle.GetComponent<OutroScript>().enabled = true;
        part4.Play();
        audio.Play();
    }

    void OnGUI()
    {
        GUI.skin = gameSkin;
        GUI.color = guiColor;
        if (transferring == true)
        {
            // Each box draws only the gameSkin style named by its third argument, with no text. x
            // is half the screen width minus half the box width, so a 500-wide box is centred at
            // −250.
            GUI.Box(new Rect(Screen.width * 0.5f - 250, Screen.height * 0.4f, 500, 120), string.Empty, "Loading");
        }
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
        if (stopTransfer)
        {
            GUI.Box(new Rect(Screen.width * 0.5f - 250, Screen.height * 0.4f, 500, 200), string.Empty, "StopTransmission");
        }
        if (fadeStart == true)
        {
            GUI.Box(new Rect(-1, -1, Screen.width + 10, Screen.height + 10), string.Empty, "Fade");
        }
        // GUI.color is global state, so it is reset to keep this alpha out of other GUI drawing.
        GUI.color = Color.white;
    }
}
