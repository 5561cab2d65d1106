/*
 * Runs one round of play. Start hides the end screens and starts a 3-2-1-GO countdown coroutine;
 * when it finishes, the camera is released, a seconds timer starts and one car of each colour
 * spawns. Once PlayerMove clears LetCamera after a car hit, Update shows the score and the end
 * screens, then reloads scene 0 after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menager : MonoBehaviour
{
    public GameObject blueCar;
    public GameObject redCar;
    public GameObject greenCar;
    public Text czas;
    public GameObject czasss;
    private int czass;
    private float time;
    public GameObject player;
    private bool liczy;
    public bool kamera;
    private PlayerMove pm;
    public GameObject end;
    public GameObject points;
    public Text ilepkt;
    public bool cameraLeT;
    public Light lightPrefab;
    public Text odliczanie;
    public GameObject odl;

    void Start()
    {
        odl.SetActive(true);
        cameraLeT = false;
        points.SetActive(false);
        end.SetActive(false);
        pm = player.GetComponent<PlayerMove>();
        czasss.SetActive(false);
        player.SetActive(true);
        StartCoroutine("licz");
        Light light = Instantiate(lightPrefab);
        light.color = Color.white * 0.7f;
        light.intensity = 0.5f;
        RenderSettings.ambientLight = Color.white * 0.7f;

    }

    // Update is called once per frame
    void Update()
    {
        if (liczy)
        {
            time += Time.deltaTime;
            // The timer is truncated to whole seconds, so 4.9 s shows as 4. The same value becomes
            // the final score.
            czass = (int)time;
            czas.text = czass.ToString();

        }
        if (pm.LetCamera == false)
        {
            liczy = false;
            ilepkt.text = "Points: " + czass.ToString();
            points.SetActive(true);
            end.SetActive(true);
            czasss.SetActive(false);
            // This branch runs on every frame while LetCamera stays false, so a new koniecG is
            // started each frame. The first one to finish its three-second wait loads scene 0.
            StartCoroutine("koniecG");
        }
    }

    public void OnClick()
    {
        SceneManager.LoadScene(1);

    }

    public void Exit()
    {
        Application.Quit();
    }

    IEnumerator licz()
    {
        odliczanie.text = "3";
        yield return new WaitForSeconds(1);
        odliczanie.text = "2";
        yield return new WaitForSeconds(1);
        odliczanie.text = "1";
        yield return new WaitForSeconds(1);
        odliczanie.text = "GO";
        yield return new WaitForSeconds(1);
        odl.SetActive(false);
        // CameraMove follows the player only while this flag and PlayerMove.LetCamera are both
        // true.
        cameraLeT = true;
        liczy = true;
        czasss.SetActive(true);
        Instantiate(blueCar);
        Instantiate(redCar);
        Instantiate(greenCar);
    }

    IEnumerator koniecG()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(0);
    }

}
