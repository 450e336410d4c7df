/*
 * Runs the player bus's stop, damage and trigger logic. Each frame gethited checks that the bus is
 * nearly stopped with all four wheels on stand colliders tagged TakePassenger or OutPassenger,
 * that it faces the stand, and that it is at the expected checkpoint. While that holds, IF_Hited
 * fills LoadingBar; otherwise TurnAr or IF_NotHited drains it. A full bar calls PassengerWalk_Out,
 * which starts a coroutine that walks the Level's characters into or out of the bus. Collisions
 * drain CarLife and call Play_Area game-over methods, and triggers drive checkpoints, camera
 * height and AI car resets, all through components on the object tagged MainCamera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class CarDriver : MonoBehaviour
{
    /// <summary>
    /// Ground contacts for the four wheels, refilled by GetGroundHit on every gethited call.
    /// </summary>
    WheelHit WheelHitFL, WheelHitFR, WheelHitRL, WheelHitRR;
    /// <summary>
    /// Collision cooldown: while false, OnCollisionEnter ignores every hit, including the
    /// high-speed check; Waitfor2 sets it back after 1.5 s.
    /// </summary>
    public bool wait = true;
    /// <summary>
    /// Arms a stop: TurnAr and IF_NotHited set it true, and a completed stop sets it false, so one
    /// stay on a stand triggers PassengerWalk_Out only once until the bus drives off or leaves the
    /// stand.
    /// </summary>
    public bool hited;
    public WheelCollider FrontLeftWheel, FrontRightWheel, RearLeftWheel, RearRightWheel;
    public GameObject[] Characters;
    public RawImage TurnAround;
    public Image CarLife;
    public GameObject Loading;
    public Image LoadingBar;
    GameObject Look;

    /// <summary>
    /// Index into Level.CheckCheckpoints of the stop the bus must serve next; IF_Hited advances it
    /// after each completed stop.
    /// </summary>
    public int Count;
    public Animation Door;
    /// <summary>
    /// Shown when the bus sits correctly on a stand but Level.CheckCheckpoints[Count] does not
    /// match Level.CurrentCheckPoint.
    /// </summary>
    public RawImage Clearcheckpoint;
    void Start()
    {
        Clearcheckpoint.enabled = false;
        // Replaces any inspector-assigned Door with this object's own Animation component.
        Door = GetComponent<Animation>();
        TurnAround.enabled = false;
        Loading.SetActive(false);
    }

    void Update()
    {
        gethited();
    }

    private void gethited()
    {
        // The speed is truncated toward zero before the comparison, so 0.9 becomes 0 and counts as
        // stopped.
        if ((int)GetComponent<RCC_CarControllerV3>().speed < 1)
        {
            // All four wheels must be grounded; the && chain stops at the first wheel without a
            // hit, and then the whole test is false.
            if (RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR) && FrontLeftWheel.GetGroundHit(out WheelHitFL) && FrontRightWheel.GetGroundHit(out WheelHitFR))
            {
                // Every wheel must rest on a TakePassenger collider, so a bus straddling the stand
                // edge does not count.
                if (WheelHitRL.collider.CompareTag("TakePassenger") && WheelHitRR.collider.CompareTag("TakePassenger") && WheelHitFL.collider.CompareTag("TakePassenger") && WheelHitFR.collider.CompareTag("TakePassenger"))
                {
                    // While hited is false after a completed stop, nothing here changes the bar or
                    // the hint until the bus leaves or moves.
                    if (hited)
                    {
                        // The stand's facing is taken from the parent of the collider under the
                        // front-left wheel; both angles are Euler y values from 0 to 360,
                        // truncated to whole degrees.
                        int hitpos = (int)WheelHitFL.collider.gameObject.transform.parent.transform.localEulerAngles.y;
                        int carpos = (int)this.transform.localEulerAngles.y;
                        if (hitpos > 20)
                        {
                            // The bus must face within 20 degrees either side of the stand; for
                            // example, a stand at 90 accepts 71 to 109, and one at 350 also 0 to 9.
                            if (carpos > hitpos - 20 && carpos < hitpos + 20 || carpos < hitpos - 340)
                            {
                                // Only the stop matching the current checkpoint loads passengers;
                                // otherwise the bar neither fills nor drains and the
                                // Clearcheckpoint image appears.
                                if (Level.CheckCheckpoints[Count] == Level.CurrentCheckPoint)
                                {
                                    IF_Hited(0);
                                }
                                else
                                {
                                    Clearcheckpoint.enabled = true;
                                    Debug.Log(Clearcheckpoint.enabled);
                                }
                            }
                            else
                            {
                                TurnAr();
                            }
                        }
                        else
                        {
                            // Near 0 the range wraps: a stand at 10 accepts 351 to 359 and 0 to 29.
                            if (carpos > hitpos + 340 || carpos < hitpos + 20)
                            {
                                if (Level.CheckCheckpoints[Count] == Level.CurrentCheckPoint)
                                {
                                    IF_Hited(0);
                                }
                                else
                                {
                                    Clearcheckpoint.enabled = true;
                                }
                            }
                            else
                            {
                                Clearcheckpoint.enabled = false;
                                TurnAr();
                            }
                        }


                    }
                }
                else if (WheelHitRL.collider.CompareTag("OutPassenger") && WheelHitRR.collider.CompareTag("OutPassenger") && WheelHitFL.collider.CompareTag("OutPassenger") && WheelHitFR.collider.CompareTag("OutPassenger"))
                {
                    // Same alignment and checkpoint tests as the boarding branch, but IF_Hited
                    // gets 1 so passengers leave the bus instead.
                    if (hited)
                    {
                        int hitpos = (int)WheelHitFL.collider.gameObject.transform.parent.transform.localEulerAngles.y;
                        int carpos = (int)this.transform.localEulerAngles.y;
                        if (hitpos > 20)
                        {
                            if (carpos > hitpos - 20 && carpos < hitpos + 20 || carpos < hitpos - 340)
                            {
                                if (Level.CheckCheckpoints[Count] == Level.CurrentCheckPoint)
                                {
                                    IF_Hited(1);
                                }
                                else
                                {
                                    Clearcheckpoint.enabled = true;
                                }
                            }
                            else
                            {
                                TurnAr();
                            }
                        }
                        else
                        {
                            if (carpos > hitpos + 340 || carpos < hitpos + 20)
                            {
                                if (Level.CheckCheckpoints[Count] == Level.CurrentCheckPoint)
                                {
                                    IF_Hited(1);
                                }
                                else
                                {
                                    Clearcheckpoint.enabled = true;
                                }
                            }
                            else
                            {
                                TurnAr();
                            }
                        }



                    }

                }
                else
                {
                    // The wheels rest on mixed or untagged ground, so the bus is not on a stand.
                    Clearcheckpoint.enabled = false;
                    IF_NotHited();
                }
            }
            else
            {
                // At least one wheel is off the ground.
                Clearcheckpoint.enabled = false;
                IF_NotHited();
            }
        }
        else
        {
            // The bus is moving, which also re-arms hited through IF_NotHited.
            Clearcheckpoint.enabled = false;
            IF_NotHited();
        }
    }

    /// <summary>
    /// Runs once per frame while the stop is valid, filling the bar by 0.01 per frame, so an empty
    /// bar needs about 100 frames; the time therefore depends on frame rate.
    /// </summary>
    private void IF_Hited(int temp)
    {
        if (!Loading.activeSelf)
        {

            Loading.SetActive(true);
        }
        LoadingBar.fillAmount += 0.01f;
        // On completion the bar stays full: it is not reset here and only drains later through
        // TurnAr or IF_NotHited.
        if (LoadingBar.fillAmount >= 1)
        {
            hited = false;
            Loading.SetActive(false);
            PassengerWalk_Out(temp);
            // Moves on to the next entry of Level.CheckCheckpoints, so that entry must match the
            // next checkpoint for the next stop to count.
            Count++;
        }
        TurnAround.enabled = false;
    }

    /// <summary>
    /// Bus is on a stand but misaligned: drains the bar at the same rate IF_Hited fills it, shows
    /// the turn-around hint and re-arms hited.
    /// </summary>
    private void TurnAr()
    {
        if (LoadingBar.fillAmount > 0)
        {
            LoadingBar.fillAmount -= 0.01f;
        }
        hited = true;
        TurnAround.enabled = true;
    }
    /// <summary>
    /// Bus is off a stand, moving or not fully grounded: drains the bar, hides the hint and re-arms
    /// hited.
    /// </summary>
    private void IF_NotHited()
    {
        if (LoadingBar.fillAmount > 0)
        {
            LoadingBar.fillAmount -= 0.01f;
        }
        hited = true;
        TurnAround.enabled = false;
    }
    /// <summary>
    /// temp 0 boards waiting characters; any other value unloads the number of passengers stored in
    /// PlayerPrefs under Out_Passenger.
    /// </summary>
    private void PassengerWalk_Out(int temp)
    {
        // Freezes the bus body in place while the characters walk.
        this.GetComponent<Rigidbody>().isKinematic = true;
        Level.CheckCheckpoints.Remove(0);
        hited = false;
        if (temp == 0)
        {
            Door.Play();
            // Coroutines are started by name so that they can stop themselves by the same name.
            StartCoroutine("Walk_into_Bus");
        }
        else
        {
            Door.Play();
            StartCoroutine("Walk_from_Bus", PlayerPrefs.GetInt("Out_Passenger"));
        }
    }
    /// <summary>
    /// Waits 0.5 s, then sends each active character in the Level's list into the bus, 1.5 s apart;
    /// inactive entries are skipped without a delay.
    /// </summary>
    private IEnumerator Walk_into_Bus()
    {
        GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
        if (go)
        {
            Level lvl = go.GetComponent<Level>();
            if (lvl)
            {

                yield return new WaitForSeconds(0.5f);
                foreach (GameObject foo in lvl.Characters)
                {
                    if (foo.activeSelf)
                    {
                        // An untagged character no longer matches any tag test in
                        // OnCollisionEnter.
                        foo.transform.tag = "Untagged";
                        foo.GetComponent<CharacterWalking>().Current_Mode = CharacterWalking.Character_Mode.Walk_into_Bus;
                        foo.GetComponent<CharacterWalking>().CheckMode(foo.GetComponent<CharacterWalking>().Current_Mode);

                        yield return new WaitForSeconds(1.5f);
                    }

                }

                StopCoroutine("Walk_into_Bus");
            }
        }


    }
    /// <summary>
    /// Unloads the last temp entries of lvl.Characters; for example, with 5 characters and temp 2,
    /// temp1 is 3 and indices 4 and 3 are placed at Charac_Point, turned to yaw 180 and activated
    /// 1.5 s apart. temp must not exceed the list size, or i - 1 falls below 0.
    /// </summary>
    private IEnumerator Walk_from_Bus(int temp)
    {

        GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
        if (go)
        {
            Level lvl = go.GetComponent<Level>();
            if (lvl)
            {
                GameObject Point = GameObject.FindGameObjectWithTag("Charac_Point");
                yield return new WaitForSeconds(0.5f);
                int temp1 = lvl.Characters.Count - temp;
                for (int i = lvl.Characters.Count; i > temp1; i--)
                {
                    lvl.Characters[i - 1].transform.tag = "Untagged";
                    lvl.Characters[i - 1].transform.position = Point.transform.position;
                    lvl.Characters[i - 1].transform.rotation = Quaternion.Euler(0, 180, 0);
                    lvl.Characters[i - 1].GetComponent<CharacterWalking>().Current_Mode = CharacterWalking.Character_Mode.Walk_From_Bus;
                    lvl.Characters[i - 1].GetComponent<CharacterWalking>().CheckMode(lvl.Characters[i - 1].GetComponent<CharacterWalking>().Current_Mode);
                    lvl.Characters[i - 1].SetActive(true);
                    yield return new WaitForSeconds(1.5f);

                }
                // The same characters are taken off the list only after all of them have been sent
                // out, so the indices above stay valid during the walk.
                for (int i = lvl.Characters.Count; i > temp1; i--)
                {
                    lvl.Characters.Remove(lvl.Characters[i - 1]);
                }
                StopCoroutine("Walk_from_Bus");
            }
        }
    }
    /// <summary>
    /// Each tag costs a fixed share of CarLife: CityPolls 0.1, AI_Car or City 0.15, pedestrians
    /// 0.2. The game ends once the bar is at or below 0.01, which also catches a small float
    /// remainder left after repeated subtraction. For example, from 1.0 the seventh 0.15 hit brings
    /// it to 0.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (wait)
        {
            if (other.collider.CompareTag("CityPolls"))
            {
                // Gives a pole a Rigidbody on its first hit so it can fall; later hits find the
                // Rigidbody, still cost life and do not start the cooldown.
                if (!other.gameObject.GetComponent<Rigidbody>())
                {
                    other.gameObject.AddComponent<Rigidbody>();
                    wait = false;
                    StartCoroutine("Waitfor2");
                }
                CarLife.fillAmount -= 0.1f;
                if (CarLife.fillAmount <= 0.01f)
                {
                    GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                    if (go)
                    {
                        Play_Area Pplay = go.GetComponent<Play_Area>();
                        Pplay.GameOver();

                    }
                }

            }
            else if (other.collider.CompareTag("AI_Car") || other.collider.CompareTag("City"))
            {
                CarLife.fillAmount -= 0.15f;
                if (CarLife.fillAmount <= 0.01f)
                {
                    GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                    if (go)
                    {
                        Play_Area Pplay = go.GetComponent<Play_Area>();
                        Pplay.GameOver();

                    }
                }

            }

            else if (other.collider.CompareTag("Character_Male"))
            {
                // Untagging makes each pedestrian cost life only once.
                other.transform.tag = "Untagged";
                CarLife.fillAmount -= 0.2f;
                if (CarLife.fillAmount <= 0.01f)
                {
                    GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                    if (go)
                    {
                        Play_Area Pplay = go.GetComponent<Play_Area>();
                        Pplay.GameOver();

                    }
                }
                GameObject bgsoundgo = GameObject.Find("forSound");
                if (bgsoundgo)
                {
                    BGSound bGSound = bgsoundgo.GetComponent<BGSound>();
                    bGSound.ManHit.Play();
                }
            }
            else if (other.collider.CompareTag("Character_FeMale"))
            {
                other.transform.tag = "Untagged";
                CarLife.fillAmount -= 0.2f;
                if (CarLife.fillAmount <= 0.01f)
                {
                    GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                    if (go)
                    {
                        Play_Area Pplay = go.GetComponent<Play_Area>();
                        Pplay.GameOver();

                    }
                }
                GameObject bgsoundgo = GameObject.Find("forSound");
                if (bgsoundgo)
                {
                    BGSound bGSound = bgsoundgo.GetComponent<BGSound>();
                    bGSound.GirlHit.Play();
                }
            }
            else if (other.collider.CompareTag("Character"))
            {
                // Hitting an object tagged Character ends the game at once and selects
                // GameOverTex[1] as the game-over image.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                if (go)
                {
                    Play_Area Pplay = go.GetComponent<Play_Area>();
                    Pplay.GameOverImg.texture = Pplay.GameOverTex[1];
                    Pplay.FullGameOver();

                }
            }
            // Checked for any tag, so any impact with a relative speed above 25 ends the game
            // whatever its damage.
            if (other.relativeVelocity.magnitude > 25f)
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                if (go)
                {
                    Play_Area Pplay = go.GetComponent<Play_Area>();
                    Pplay.FullGameOver();

                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("CheckPoint"))
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the pickup sound plays unless
            // sound1 has been stored as 1.
            int temp = PlayerPrefs.GetInt("sound1");
            if (temp != 1)
            {
                GameObject go = GameObject.Find("forSound");
                if (go)
                {
                    BGSound bGSound = go.GetComponent<BGSound>();
                    bGSound.PointCollect.Play();
                }
            }
            GameObject gol = GameObject.FindGameObjectWithTag("MainCamera");
            if (gol)
            {
                Level lvl = gol.GetComponent<Level>();
                lvl.ShowNextPoint();

            }

        }
        else if (other.CompareTag("Water"))
        {

            // Freezes the bus where it touched the water before ending the game.
            GetComponent<Rigidbody>().isKinematic = true;
            GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
            if (go)
            {
                Play_Area Pplay = go.GetComponent<Play_Area>();
                Pplay.FullGameOver();



            }
        }
        else if (other.CompareTag("AI_Car_Pos"))
        {
            // The AI car's Reset flag stays false while the bus is inside this trigger;
            // OnTriggerExit sets it back to true.
            other.GetComponent<TriggerAI>().AICAR.Reset = false;
        }
    }
    void OnTriggerStay(Collider other)
    {
        // Lowers the follow camera to height 3 while the bus stays inside a stand trigger, and
        // OnTriggerExit restores 4.
        if (other.CompareTag("ST_Stand"))
        {
            GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
            if (go)
            {
                RMCSmoothCamera rmc = go.GetComponent<RMCSmoothCamera>();
                if (rmc.height != 3f)
                {
                    rmc.height = 3f;
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("ST_Stand"))
        {
            GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
            if (go)
            {
                RMCSmoothCamera rmc = go.GetComponent<RMCSmoothCamera>();
                if (rmc.height != 4f)
                {
                    rmc.height = 4f;
                }
            }
        }
        if (other.CompareTag("AI_Car_Pos"))
        {
            other.GetComponent<TriggerAI>().AICAR.Reset = true;
        }
    }

    /// <summary>
    /// Ends the collision cooldown that began with the first hit on a pole.
    /// </summary>
    private IEnumerator Waitfor2()
    {
        yield return new WaitForSeconds(1.5f);
        wait = true;
        StopCoroutine("Waitfor2");
    }
}
