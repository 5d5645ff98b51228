/*
 * Handles the player's interactions each frame: a flashlight toggle, sphere casts from the
 * "MainCam" child that offer an axe, a chest and then a key through one shared prompt text, a
 * respawn at a spawn point, and a cheat console that pauses time. PickUpAxe runs before the chest
 * check, so its prompt is set first and the chest branch may overwrite it. Messages go through
 * TextChanging, which shows a text and then fades it. CanMove is cleared during a respawn and read
 * by the movement code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlayerManager : MonoBehaviour
{
    public GameObject flashlight;
    public GameObject TheKey;
    public AudioClip TorchOn;
    public AudioClip TorchOff;
    public Text InteractionText;
    public Text InfoText;
    public Animation ChestAnim;
    public AudioClip OpenChestSound;

    bool ChestOpened;
    bool HasTheKey;
    bool cheatEnabled;

    AudioSource audioSource;


    string CheatText;
    bool canMove;

    public Transform WeaponHolder;
    public Transform SpawnPoint;
    bool canRespawn = true;
    [SerializeField]
    float TimeToRespawn = 5f;
    public KeyCode InteractionKey = KeyCode.E;
    public KeyCode PositionReset = KeyCode.P;

    public float radius = 3.0f;
    public float maxDist = 3.0f;
    [HideInInspector]
    public bool CanRespawn
    {
        get
        {
            return canRespawn;
        }
    }
    /// <summary>
    /// PlayerControls reads this before moving and sets it back to true on every grounded frame, so
    /// the lock set by a respawn lifts on the next frame the controller reports ground.
    /// </summary>
    public bool CanMove
    {
        get
        {
            return canMove;
        }

        set
        {
            canMove = value;
        }
    }

    void Awake()
    {
        canMove = true;
    }
    private void Start()
    {
        CheatText = string.Empty;
        audioSource = GetComponent<AudioSource>();        
        // Starts lit without playing the switch-on sound.
        flashlight.SetActive(true);
    }
    
    private void Update()
    {
        PickUpAxe();
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (flashlight.activeSelf == false)
            {
                flashlight.SetActive(true);
                audioSource.PlayOneShot(TorchOn);
            }
            else if (flashlight.activeSelf == true)
            {
                flashlight.SetActive(false);
                audioSource.PlayOneShot(TorchOff);
            }
        }

        RaycastHit hit;
        // Sweeps from the "MainCam" child along the camera's facing; the chest is matched by
        // collider name, and triggers count as hits.
        if (Physics.SphereCast(transform.Find("MainCam").position, radius, transform.Find("MainCam").forward, out hit, maxDist, ~0, QueryTriggerInteraction.Collide))
        {
            if (hit.collider.name == "Chest")
            {
                if (!ChestOpened)
                {
                    InteractionText.text = "(E) To Open";
                    InteractionText.enabled = true;


                    // ChestOpened is set once, so the prompt, animation and sound happen only for
                    // the first press.
                    if (Input.GetKeyDown(InteractionKey))
                    {
                        ChestOpened = true;
                        InteractionText.enabled = false;
                        ChestAnim.Play();
                        audioSource.PlayOneShot(OpenChestSound);
                        StartCoroutine(TextChanging(InfoText, "Chest Opened"));
                    }
                }
                // Runs every frame the chest is in the cast, each call starting its own KeyPicker;
                // each of those tests the key press only on the one frame it resumes, 2.5 s later.
                StartCoroutine(KeyPicker());
            }

            // Leaves the axe prompt that PickUpAxe set this frame.
            else if (InteractionText.text != "(E) Pick Axe")
            {
                InteractionText.text = string.Empty;
                InteractionText.enabled = false;
            }
        }

        if (Input.GetKeyDown(PositionReset) && canRespawn)
        {
            // ResetPosition is a property, so each read builds a fresh iterator.
            StartCoroutine(ResetPosition);
        }

        // Right Shift + Return opens the console with time stopped and an empty field, or closes
        // it and restarts time.
        if (Input.GetKey(KeyCode.RightShift) && Input.GetKeyDown(KeyCode.Return))
        {
            if (cheatEnabled == false)
            {
                cheatEnabled = true;
                CheatText = string.Empty;
                Time.timeScale = 0;
            }
            
            else if(cheatEnabled == true)
            {
                cheatEnabled = false;
                CheatText = string.Empty;
                Time.timeScale = 1;
            }
        }
    }

    void PickUpAxe()
    {
        RaycastHit hit;
        // Radius 4 up to 4 units, wider than the chest cast's defaults of 3 and 3; any hit not
        // tagged Weapon, and no hit at all, clears the prompt.
        if (Physics.SphereCast(transform.Find("MainCam").position, 4, transform.Find("MainCam").forward, out hit, 4 , ~0, QueryTriggerInteraction.Collide))
        {
            if (hit.collider.tag == "Weapon")
            {
                InteractionText.text = "(E) Pick Axe";
                InteractionText.enabled = true;

                if (Input.GetKeyDown(InteractionKey))
                {
                    // Parents the axe to WeaponHolder and resets its local transform, so it sits
                    // at the holder's origin with the holder's rotation and unit scale.
                    hit.collider.transform.parent = WeaponHolder;
                    hit.collider.transform.localPosition = Vector3.zero;
                    hit.collider.transform.localRotation = Quaternion.identity;
                    hit.collider.transform.localScale = Vector3.one;
                    StartCoroutine(TextChanging(InfoText, "You Picked An Axe"));
                    InteractionText.text = string.Empty;
                    InteractionText.enabled = false;
                }                
            }

            else
            {
                InteractionText.text = string.Empty;
                InteractionText.enabled = false;
            }
        }
        else
        {
            InteractionText.text = string.Empty;
            InteractionText.enabled = false;
        }
    }

    IEnumerator KeyPicker()
    {
        yield return new WaitForSeconds(2.5f);
        // The key must still be active and the chest opened; HasTheKey stops a second pickup.
        if (TheKey.activeSelf == true)
        {
            if (HasTheKey == false && ChestOpened == true)
            {
                InteractionText.text = "(E) Pick Key";
                InteractionText.enabled = true;
                if (Input.GetKeyDown(InteractionKey))
                {
                    InteractionText.text = string.Empty;
                    InteractionText.enabled = false;

                    TheKey.SetActive(false);
                    StartCoroutine(TextChanging(InfoText, "You Picked a Key"));

                    HasTheKey = true;
                }
            }
        }
    }

    IEnumerator TextChanging(Text text, string thingToSay)
    {
        print(text.color.a);
        text.text = thingToSay;
        // Holds the message 1 s, then lowers alpha by the frame time, so a fully opaque text fades
        // out in about 1 s more.
        yield return new WaitForSeconds(1.0f);

        while (text.color.a > 0.0f && text.text != "")
        {
            Color color = text.color;
            color.a -= Time.deltaTime;
            text.color = color;

            // At zero the text is emptied and alpha restored to 1, so the next message starts
            // opaque; the empty text ends the loop.
            if (text.color.a <= 0)
            {
                color.a = 0;
                text.color = color;
                text.text = "";
                color.a = 1.0f;
                text.color = color;
            }

            else
            {
                yield return null;
            }
        }
    }

    IEnumerator ResetPosition
    {
        get
        {
            // Teleports by parenting to SpawnPoint, zeroing the local position, setting world
            // rotation to identity and unparenting, then blocks another reset for TimeToRespawn
            // seconds (5 by default). The wait runs on scaled time, so it stalls while the console
            // holds timeScale at 0.
            if (SpawnPoint.gameObject.activeSelf && canRespawn == true)
            {
                canRespawn = false;
                canMove = false;
                transform.parent = SpawnPoint;
                transform.localPosition = Vector3.zero;
                transform.rotation = Quaternion.identity;
                transform.parent = null;
                yield return new WaitForSeconds(TimeToRespawn);
                canRespawn = true;
            }
        }
    }

    private void OnGUI()
    {
        
        if (cheatEnabled)
        {
            // The field's text is kept in CheatText, so typing persists between GUI passes.
            CheatText = GUI.TextField(new Rect(0, 0, 300, 30), CheatText);

            // OnGUI runs for several events a frame, so the Return is handled in the Repaint pass
            // alone; the Right Shift + Return that toggles the console is Update's.
            if (Input.GetKeyDown(KeyCode.Return) && !Input.GetKey(KeyCode.RightShift) && Event.current.type == EventType.Repaint)
            {
                // Any Return resumes time, even when the command leaves the console open.
                Time.timeScale = 1;
                switch (CheatText)
                {
                    case "Give_Light":
                        RenderSettings.ambientIntensity = 5;
                        CheatText = string.Empty;
                        cheatEnabled = false;
                        break;

                    case "Less_Light":
                        RenderSettings.ambientIntensity = 0.2f;
                        CheatText = string.Empty;
                        cheatEnabled = false;
                        break;

                    case "NoFog":
                        RenderSettings.fog = false;
                        CheatText = string.Empty;
                        cheatEnabled = false;
                        break;

                    case "SetFog":
                        RenderSettings.fog = true;
                        cheatEnabled = false;
                        CheatText = string.Empty;
                        break;

                    // SS only shows a prompt; pressing Return again without editing submits "Enter
                    // FOV" itself, which falls to the unknown-command message.
                    case "SS":
                        CheatText = "Enter FOV";
                        break;
                    // An empty field does nothing but resume time; the console stays open.
                    case "":
                        break;

                    case "QQQ":
                        Application.Quit();
                        break;

                    // Unknown input is replaced by a message, and the console stays open with time
                    // running.
                    default:
                        CheatText = "Command Unknown, Try Another Command";
                        break;

                }


            }

            else
            {
                return;
            }
        }
        
    }
}
