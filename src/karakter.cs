/*
 * Runs the playable scene from the character's side. Each frame it grows a health bar and a power
 * bar, moves the character, camera, dog, minibus and two cars, and turns key input into walking,
 * jumping and a power reset. Entering named triggers releases the dog and the minibus, and each
 * one adds a fixed jump to the health bar when it reaches its mark. When the bar reaches 287 a
 * game-over coroutine shows its screen and freezes time. A public retry method then restores the
 * positions recorded in Start, the bars and the time scale. Walking far enough left shows the
 * ending screen instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class karakter : MonoBehaviour
{
    //1.süreç oynandı, 2.süreç köpek öldü, 3.süreç dolmuş ile öldü
    private int girisSayisi = 1;
    public GameObject arkaPlan;
    public GameObject mainCamera;
    public GameObject kopek;
    public Animator kopekAnim;
    public Animator karakterAnim;
    private string hareketDurumu = "";
    private float yurumeHiz = 1f;
    public GameObject dolmus;
    public GameObject araba1;
    public GameObject araba2;
    public GameObject gameOverKopek;
    public GameObject gameOverSicti;
    public GameObject gameOverDolmus;
    public GameObject oyunBittiScreen;
    public GameObject canvas;
    public GameObject canvasAgain;
    public GameObject gameoverSound;
    public GameObject finishSound;
    public GameObject mainMusic;

    public GameObject kopekTrigger;
    public GameObject dolmusTrigger;

    public GameObject healthImage;
    public GameObject powerImage;
    /// <summary>
    /// Health bar's x scale, used as the round's fill level. It grows 0.5 per frame, a bark adds
    /// 180 and a horn 150, the round ends at 287, and the power key drops it back to 1.
    /// </summary>
    private float artma = 1f;
    /// <summary>
    /// Power bar's x scale, which grows 0.8 per frame up to 160. superArtmaIlk keeps its Start
    /// value so the retry methods can refill from it.
    /// </summary>
    private float superArtma = 1f;
    private float superArtmaIlk;

    /// <summary>
    /// 1 means facing and drifting left with a positive x scale, -1 means right with a negative
    /// one. The game-over coroutines place the poop by this value.
    /// </summary>
    public float yon = 1;
    /// <summary>
    /// Walk speed and camera speed in units per second, shared so the character and camera keep
    /// step.
    /// </summary>
    private int hiz = 3;
    /// <summary>
    /// Animation state to go back to when Space is released, kept in step by the walk keys.
    /// </summary>
    private string ziplama = "karakter_idle";

    public GameObject prebPoop;

    private bool superGucHazir;
    public GameObject superGucUyari;

    //İlk yerleri
    private Vector3 kopekIlkYer;
    /// <summary>
    /// Recorded once in Start; every retry method moves its objects back to these.
    /// </summary>
    private Vector3 dolmusIlkYer;
    private Vector3 karakterIlkYer;
    private Vector3 cameraIlkYer;
    private Vector3 araba1IlkYer;
    private Vector3 araba2IlkYer;

    //buttonlar
    public GameObject btnKopekTekrar;
    public GameObject btnDolmusTekrar;
    public GameObject btnFinisTekrar;

    //Sesler
    public AudioSource music;
    public AudioSource havhav;
    public AudioSource korna;
    public AudioSource ihih;
    public AudioSource mutluson;
    public AudioSource kopekcekil;
    public AudioSource dolmuscekil;
    public AudioSource dolmusolum;
    public AudioSource kopekolum;
    public AudioSource sicmaSesi;
    public AudioSource osurukSesi;

    /// <summary>
    /// Last spawned poop. Each game-over coroutine overwrites it and each retry method destroys it.
    /// </summary>
    private GameObject poop1;
    //bool durumlar
    private bool kopekKorkutma = false;
    public bool oyunBitti = false;
    /// <summary>
    /// Set by the dog trigger. It lets the dog walk right until it reaches x -10.
    /// </summary>
    public bool kopekDurum = false;
    private bool dolmusHareket = false;
    private bool dolmusKorkutma = false;
    private bool gitme = false;
    /// <summary>
    /// Latch so the bar cap starts its game-over at most once per round. A bark or honk that
    /// reaches 287 also sets it, and only the retry methods clear it.
    /// </summary>
    private bool bekleyerekSicti = false;


    private float artmaMiktari;
    private bool yukaridaZiplama = false;
    private float zipTime = 0f;
    /// <summary>
    /// Jump cooldown pair: zipTime counts seconds since the last jump, and nextZip is the wait the
    /// next jump needs.
    /// </summary>
    private float nextZip = 0.5f;
    public float zipDelta = 0.5f;



    // Start is called before the first frame update
    void Start()
    {
        music.Play();
        girisSayisi = 1;
        canvasAgain.SetActive(false);
        dolmus.SetActive(false);
        // The starting fill is whatever scale the health image has in the scene, while every retry
        // uses 80 instead.
        artma = healthImage.transform.localScale.x;
        superArtma = powerImage.transform.localScale.x;
        superArtmaIlk = superArtma;
        artmaMiktari = 57f;
        kopek.SetActive(false);
        superGucUyari.SetActive(false);
        gameOverSicti.SetActive(false);
        gameOverKopek.SetActive(false);
        gameOverDolmus.SetActive(false);
        oyunBittiScreen.SetActive(false);

        // Read after the SetActive(false) calls; hiding an object does not move it, so these are
        // the scene's layout positions.
        kopekIlkYer = kopek.transform.position;
        karakterIlkYer = transform.position;
        cameraIlkYer = mainCamera.transform.position;
        araba1IlkYer = araba1.transform.position;
        araba2IlkYer = araba2.transform.position;
        dolmusIlkYer = dolmus.transform.position;
    }

    /// <summary>
    /// Retry after the dog ending. It rearms only the dog trigger and its flags and leaves the
    /// minibus trigger and flags as they are, unlike fnkAgainDolmus.
    /// </summary>
    public void fnkAgainKopek()
    {
        music.Play();
        girisSayisi = 2;
        Destroy(poop1);
        // Every ending sets the time scale to 0. Without this, WaitForSeconds and every
        // deltaTime-based move would stay stopped.
        Time.timeScale = 1f;
        canvasAgain.SetActive(false);
        // canvasAgain's children are used by index: 0 for the dog ending, 1 for the minibus and 2
        // for the bar cap, so their order in the hierarchy must match.
        canvasAgain.transform.GetChild(0).gameObject.SetActive(true);
        canvasAgain.transform.GetChild(1).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(2).gameObject.SetActive(false);

        canvas.SetActive(true);
        dolmus.SetActive(false);
        artma = 80f;
        superArtma = superArtmaIlk;
        artmaMiktari = 57f;
        kopek.SetActive(false);
        superGucUyari.SetActive(false);
        gameOverSicti.SetActive(false);
        gameOverKopek.SetActive(false);
        gameOverDolmus.SetActive(false);
        oyunBittiScreen.SetActive(false);
        healthImage.transform.localScale = new Vector2(artma, healthImage.transform.localScale.y);
        kopekTrigger.SetActive(true);

        kopekKorkutma = false;
        kopekDurum = false;
        bekleyerekSicti = false;

        kopek.transform.position = kopekIlkYer;
        transform.position = karakterIlkYer;
        mainCamera.transform.position = cameraIlkYer;
        araba1.transform.position = araba1IlkYer;
        araba2.transform.position = araba2IlkYer;
        dolmus.transform.position = dolmusIlkYer;
        // The game-over coroutines deactivate the character, which stops its Update; reactivating
        // it here resumes the frame loop.
        gameObject.SetActive(true);

    }
    /// <summary>
    /// Same reset as fnkAgainKopek, but it also rearms the minibus trigger, clears its two flags
    /// and shows child 1.
    /// </summary>
    public void fnkAgainDolmus()
    {
        music.Play();
        girisSayisi = 3;
        Destroy(poop1);
        Time.timeScale = 1f;
        canvasAgain.SetActive(false);
        canvasAgain.transform.GetChild(0).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(1).gameObject.SetActive(true);
        canvasAgain.transform.GetChild(2).gameObject.SetActive(false);

        canvas.SetActive(true);
        dolmus.SetActive(false);
        artma = 80f;
        superArtma = superArtmaIlk;
        artmaMiktari = 57f;
        kopek.SetActive(false);
        superGucUyari.SetActive(false);
        gameOverSicti.SetActive(false);
        gameOverKopek.SetActive(false);
        gameOverDolmus.SetActive(false);
        oyunBittiScreen.SetActive(false);
        healthImage.transform.localScale = new Vector2(artma, healthImage.transform.localScale.y);
        dolmusTrigger.SetActive(true);

        dolmusKorkutma = false;
        dolmusHareket = false;

        kopekTrigger.SetActive(true);
        kopekKorkutma = false;
        kopekDurum = false;
        bekleyerekSicti = false;

        kopek.transform.position = kopekIlkYer;
        transform.position = karakterIlkYer;
        mainCamera.transform.position = cameraIlkYer;
        araba1.transform.position = araba1IlkYer;
        araba2.transform.position = araba2IlkYer;
        dolmus.transform.position = dolmusIlkYer;
        gameObject.SetActive(true);

    }
    /// <summary>
    /// Reset after the bar-cap ending. It leaves girisSayisi as it is and does not hide the dog or
    /// minibus, though their positions and flags are still restored.
    /// </summary>
    public void fnkAgainSicti()
    {
        music.Play();
        Destroy(poop1);
        Time.timeScale = 1f;
        canvasAgain.SetActive(false);
        canvasAgain.transform.GetChild(0).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(1).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(2).gameObject.SetActive(true);

        canvas.SetActive(true);
        artma = 80f;
        superArtma = superArtmaIlk;
        artmaMiktari = 57f;
        superGucUyari.SetActive(false);
        gameOverSicti.SetActive(false);
        gameOverKopek.SetActive(false);
        gameOverDolmus.SetActive(false);
        oyunBittiScreen.SetActive(false);
        healthImage.transform.localScale = new Vector2(artma, healthImage.transform.localScale.y);
        dolmusTrigger.SetActive(true);

        dolmusKorkutma = false;
        dolmusHareket = false;

        kopekTrigger.SetActive(true);
        kopekKorkutma = false;
        kopekDurum = false;
        bekleyerekSicti = false;

        kopek.transform.position = kopekIlkYer;
        transform.position = karakterIlkYer;
        mainCamera.transform.position = cameraIlkYer;
        araba1.transform.position = araba1IlkYer;
        araba2.transform.position = araba2IlkYer;
        dolmus.transform.position = dolmusIlkYer;
        gameObject.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
        // Both bars grow per frame, not per second. From 80 the health bar needs (287 - 80) / 0.5
        // = 414 frames to cap, and the power bar needs (160 - 1) / 0.8, about 199 frames, to fill.
        artma += 0.5f;
        superArtma += 0.8f;
        healthImage.transform.localScale = new Vector2(artma, healthImage.transform.localScale.y);
        powerImage.transform.localScale = new Vector2(superArtma, powerImage.transform.localScale.y);


        // The clamp happens after the scale has already been applied, so once the bar is at its cap
        // it is drawn at 287.5 on every frame. At the cap the bar's own game-over starts once per
        // round, unless a bark or a honk has already started theirs.
        if (artma >= 287f)
        {
            artma = 287f;
            if (bekleyerekSicti == false)
            {
                bekleyerekSicti = true;
                StartCoroutine(bekleSicti());
            }
        }

        if (superArtma >= 160f)
        {
            superArtma = 160f;
            superGucUyari.SetActive(true);
            superGucHazir = true;

        }
        // While the power is ready and E is held, every frame plays the sound and drops both bars
        // to 1. Readiness ends only when E is released, so holding E keeps the health bar at 1.
        if (superGucHazir == true)
        {
            if (Input.GetKey(KeyCode.E))
            {
                osurukSesi.Play();
                superArtma = 1f;
                superGucUyari.SetActive(false);

                artma = 1f;
            }
        }
        // Releasing E before the power bar is full changes nothing lasting, because the frame that
        // reaches 160 sets superGucHazir again.
        if (Input.GetKeyUp(KeyCode.E))
        {
            superGucHazir = false;
        }

        // Walk keys work only below y -2.1. Above it, the character and camera drift in the yon
        // direction every frame, so a jump keeps its last heading.
        if (transform.position.y < -2.1)
        {
            if (Input.GetKey(KeyCode.A))
            {
                // The camera stops at x -37 while the character can walk on to -40, where the
                // ending screen appears.
                if (mainCamera.transform.position.x <= -37f)
                {
                    mainCamera.transform.position = new Vector3(-37f, mainCamera.transform.position.y, -1);
                }
                else
                {
                    mainCamera.transform.Translate(Vector2.left * Time.deltaTime * hiz);
                }
                if (transform.position.x <= -40f)
                {
                    // A zero time scale stops the deltaTime moves but not Update, so holding A
                    // re-enters this branch each frame. The activeSelf test plays the ending tune
                    // only the first time.
                    if (oyunBittiScreen.activeSelf == false)
                    {
                        mutluson.Play();
                    }
                    music.Stop();
                    transform.position = new Vector3(-40f, transform.position.y, 0);
                    oyunBittiScreen.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, -0.7f);
                    oyunBittiScreen.SetActive(true);
                    Time.timeScale = 0f;

                }
                else
                {
                    transform.Translate(Vector2.left * Time.deltaTime * hiz);
                }
                // Flips only when the sign is wrong, so the size stays the same and a positive x
                // scale always means facing left.
                if (transform.localScale.x < 0f)
                {
                    transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
                }
                yon = 1;
                karakterAnim.Play("karakter_walk");
                ziplama = "karakter_walk";
                yurumeHiz = 3f;
            }
            if (Input.GetKeyUp(KeyCode.A))
            {
                ihih.Play();
                karakterAnim.Play("karakter_idle");
                ziplama = "karakter_idle";
                yurumeHiz = 1f;
            }
            if (Input.GetKey(KeyCode.D))
            {
                // Right edge: once the camera passes x 0, the camera is snapped back to 0 and the
                // character to x 5.
                if (mainCamera.transform.position.x <= 0)
                {
                    transform.Translate(Vector2.right * Time.deltaTime * hiz);
                    mainCamera.transform.Translate(Vector2.right * Time.deltaTime * hiz);
                }
                else
                {
                    transform.position = new Vector3(5f, transform.position.y, 0);
                    mainCamera.transform.position = new Vector3(0, mainCamera.transform.position.y, -1);
                }

                if (transform.localScale.x > 0f)
                {
                    transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
                }
                yon = -1;
                karakterAnim.Play("karakter_walk");
                ziplama = "karakter_walk";
                yurumeHiz = 3f;
            }
            if (Input.GetKeyUp(KeyCode.D))
            {
                ihih.Play();
                karakterAnim.Play("karakter_idle");
                ziplama = "karakter_idle";
                yurumeHiz = 1f;
            }
        }
        
        else if (yon == 1f)
        {
            transform.Translate(Vector2.left * Time.deltaTime * hiz);
            mainCamera.transform.Translate(Vector2.left * Time.deltaTime * hiz);
        }
        else
        {
            transform.Translate(Vector2.right * Time.deltaTime * hiz);
            mainCamera.transform.Translate(Vector2.right * Time.deltaTime * hiz);
        }
        zipTime += Time.deltaTime;
        // Worked cooldown: with zipTime 0.8 and nextZip 0.5, nextZip becomes 1.3, then 1.3 - 0.8 =
        // 0.5 and zipTime becomes 0. The next jump therefore always waits zipDelta seconds.
        if (Input.GetKeyDown(KeyCode.Space) && zipTime > nextZip)
        {
            
            yukaridaZiplama = true;
            karakterAnim.Play("karakter_jump");
            nextZip = zipTime + zipDelta;
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 15000));
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            nextZip -= zipTime;
            zipTime = 0f;
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            
            karakterAnim.Play(ziplama);
        }
       
        // The dog walks right only while it is left of x -10 and after its trigger has fired.
        // Reaching -10 stops it and leads to the bark branch, which the kopekKorkutma latch lets
        // run once.
        if (kopek.transform.position.x < -10)
        {
            if (kopekDurum == true)
            {
                kopek.transform.Translate(Vector2.right * Time.deltaTime * 5);
            }
        }
        else if (kopekKorkutma == false)
        {
            kopekAnim.Play("kopek_hav");
            kopekKorkutma = true;
            // Below the cap the round goes on. For example, from 50 a bark gives 230, and the bar
            // then needs (287 - 230) / 0.5 = 114 more frames to reach the cap.
            artma += 180f;
            Debug.Log("312 HAV HAV " + healthImage.transform.localScale.x + " " + artma);
            havhav.Play();
            // A bar at 150 plus the 180 from the bark gives 330, which ends the round here; the
            // latch keeps the bar's own game-over from starting too.
            if (artma >= 287f)
            {
                bekleyerekSicti = true;
                StartCoroutine(bekleKopek());
            }
        }
        
        // The minibus drives left at 7 units per second until x -23, and the horn then adds 150
        // once per round.
        if (dolmus.transform.position.x > -23)
        {
            if (dolmusHareket == true)
            {
                dolmus.transform.Translate(Vector2.left * Time.deltaTime * 7);
            }
        }
        else
        {
            if (dolmusKorkutma == false)
            {
                dolmusKorkutma = true;
                artma += 150f;
                Debug.Log("332 korna korna" + healthImage.transform.localScale.x + " " + artma + " " + girisSayisi);
                korna.Play();
                if (artma >= 287f)
                {
                    // Setting the latch keeps the cap check from also starting bekleSicti on later
                    // frames.
                    bekleyerekSicti = true;
                    StartCoroutine(bekleDolmus());
                }
            }
        }
        
        // The two cars move every frame with no bounds; only the retry methods put them back.
        araba1.transform.Translate(Vector2.left * Time.deltaTime * 5);
        araba2.transform.Translate(Vector2.right * Time.deltaTime * 5);
    }

    /// <summary>
    /// Game-over for the bar filling without a scare. Update starts it when the bar reaches its cap.
    /// </summary>
    IEnumerator bekleSicti()
    {
        // Uses scaled time. The poop appears one second after the cap, and the ending screen
        // appears a second after that.
        yield return new WaitForSeconds(1.0f);
        Debug.Log("bekle 1");
        poop1 = Instantiate(prebPoop);
        // With yon 1 the character faces left, so +0.7 puts the poop on its right, behind it; yon
        // -1 mirrors this.
        if (yon == 1)
        {
            poop1.transform.position = new Vector3(transform.position.x + 0.7f, transform.position.y - 0.5f, -0.162f);

        }
        else
        {
            poop1.transform.position = new Vector3(transform.position.x - 0.7f, transform.position.y - 0.5f, -0.162f);

        }
        yield return new WaitForSeconds(1.0f);
        music.Stop();
        Debug.Log("bekle 2");
        canvas.SetActive(false);
        canvasAgain.SetActive(true);
        canvasAgain.transform.GetChild(0).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(1).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(2).gameObject.SetActive(true);
        // Deactivating stops this object's Update and coroutines. The lines after it still run
        // because no yield follows.
        transform.gameObject.SetActive(false);
        gameOverSicti.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, -0.7f);
        gameOverSicti.SetActive(true);
        Time.timeScale = 0f;
    }

    IEnumerator bekleKopek()
    {
        // Dog ending: the music stops at once, the strain sound plays at 1 s, the poop appears at
        // 2 s and the screen at 3 s, one second later than the bar-cap ending.
        music.Stop();
        yield return new WaitForSeconds(1.0f);
        sicmaSesi.Play();
        yield return new WaitForSeconds(1.0f);
        Debug.Log("bekle 1");
        poop1 = Instantiate(prebPoop);
        if (yon == 1)
        {
            poop1.transform.position = new Vector3(transform.position.x+0.7f, transform.position.y-0.5f, -0.162f);

        }
        else
        {
            poop1.transform.position = new Vector3(transform.position.x - 0.7f, transform.position.y - 0.5f, -0.162f);
        }
        yield return new WaitForSeconds(1.0f);
        kopekolum.Play();
        Debug.Log("bekle 2");
        canvas.SetActive(false);
        canvasAgain.SetActive(true);
        canvasAgain.transform.GetChild(0).gameObject.SetActive(true);
        canvasAgain.transform.GetChild(1).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(2).gameObject.SetActive(false);
        transform.gameObject.SetActive(false);
        gameOverKopek.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, -0.7f);
        gameOverKopek.SetActive(true);
        Time.timeScale = 0f;
    }

    IEnumerator bekleDolmus()
    {
        // Same three-second timing as bekleKopek, but it ends on child 1 and gameOverDolmus with
        // the minibus sound.
        music.Stop();
        yield return new WaitForSeconds(1.0f);
        sicmaSesi.Play();
        yield return new WaitForSeconds(1.0f);
        Debug.Log("bekle dolmuş 1");
        poop1 = Instantiate(prebPoop);
        if (yon == 1)
        {
            poop1.transform.position = new Vector3(transform.position.x + 0.7f, transform.position.y - 0.5f, -0.162f);
        }
        else
        {
            poop1.transform.position = new Vector3(transform.position.x - 0.7f, transform.position.y - 0.5f, -0.162f);
        }
        yield return new WaitForSeconds(1.0f);
        dolmusolum.Play();
        Debug.Log("bekle dolmuş 2");
        canvas.SetActive(false);
        canvasAgain.SetActive(true);
        canvasAgain.transform.GetChild(0).gameObject.SetActive(false);
        canvasAgain.transform.GetChild(1).gameObject.SetActive(true);
        canvasAgain.transform.GetChild(2).gameObject.SetActive(false);
        transform.gameObject.SetActive(false);
        gameOverDolmus.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, -0.7f);
        gameOverDolmus.SetActive(true);
        Time.timeScale = 0f;


    }
    void OnTriggerEnter2D(Collider2D target)
    {
        // Triggers are matched by object name and switched off on entry, so each one fires once
        // per round; the retry methods switch them back on.
        if (target.gameObject.name == "kopekTrigger")
        {
            target.transform.gameObject.SetActive(false);
            kopek.SetActive(true);
            kopekDurum = true;
            kopekAnim.Play("kopek_walk");

        }
        if (target.gameObject.name == "kornaTrigger")
        {
            target.transform.gameObject.SetActive(false);
            dolmus.SetActive(true);
            dolmusHareket = true;
        }

    }
    void fnkAgain()
    {
        // Reloads the whole scene, a full reset unlike the retry methods' field-by-field one.
        SceneManager.LoadScene("main");
    }
}
