/*
 * Runs a timed title sequence. Start plays music and shows only the start button and logo. The
 * button handler starts a chain of two coroutines, and the second one reveals the intro objects
 * one at a time before loading the "main" scene. The basladi flag is the only state they share.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;

public class basla : MonoBehaviour
{
    public GameObject btnBasla;
    public GameObject imageLogo;
    public AudioSource arastirmaSesi;
    public AudioSource roportajSesi;
    public GameObject intro1;
    public GameObject intro2;
    public GameObject merhaba;
    public GameObject imdat;
    public GameObject imdatbey;
    public GameObject tabiikievim;
    public GameObject oylemineden;
    public GameObject baskayerde;
    public AudioSource music;
    /// <summary>
    /// Set once by fnkBasla and never cleared, so a second click cannot start a parallel chain of
    /// coroutines during this scene.
    /// </summary>
    private bool basladi = false;

    // Start is called before the first frame update
    void Start()
    {
        music.Play();
        btnBasla.SetActive(true);
        imageLogo.SetActive(true);
        intro1.SetActive(false);
        intro2.SetActive(false);
        merhaba.SetActive(false);
        imdat.SetActive(false);
        imdatbey.SetActive(false);
        tabiikievim.SetActive(false);
        oylemineden.SetActive(false);
        baskayerde.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Entry point for the start button. Only the first click starts the sequence; the button stays
    /// on screen for its first second.
    /// </summary>
    public void fnkBasla()
    {
        if (basladi == false)
        {
            basladi = true;
            StartCoroutine(gecbasla());
        }
    }

    IEnumerator gecbasla()
    {
        yield return new WaitForSeconds(1.0f);
        btnBasla.SetActive(false);
        imageLogo.SetActive(false);
        intro1.SetActive(true);
        arastirmaSesi.Play();
        // Started as its own coroutine rather than yielded on, so gecbasla finishes here while
        // fnkBasla2 keeps its own timers.
        StartCoroutine(fnkBasla2());
    }

    IEnumerator fnkBasla2()
    {
        // Counting the one second before intro1 appears, the scene change comes 27 seconds after
        // the click (1 + 9 + 3 + 1 + 4 + 2 + 2 + 5).
        yield return new WaitForSeconds(9.0f);
        intro1.SetActive(false);
        intro2.SetActive(true);
        merhaba.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        imdat.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        imdatbey.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        tabiikievim.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        oylemineden.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        baskayerde.SetActive(true);
        yield return new WaitForSeconds(5.0f);

        // Loads asynchronously, so the last intro frame stays visible until the "main" scene is
        // ready.
        SceneManager.LoadSceneAsync("main");

    }

}
