/*
 * Runs a three-enemy selection carousel in front of a live webcam backdrop. Start attaches
 * GameData, UiAnimation and TapScreen components, places a webcam-textured cube and the tagged
 * light, and loads one name image per enemy. OnGUI draws the selected name image and the arrow
 * buttons; an arrow press changes enemy_number and switches ButtonFlug to a move mode. mainUpdate,
 * the base class hook, eases the three models toward the layout for enemy_number for 15 calls,
 * then snaps them into place and starts the selection animation. While ButtonFlug is STOP, a tap
 * release on the selected model saves that index and either raises chaek_falg or changes scene.
 */
using UnityEngine;
/// <summary>
/// RIGHTMOVE and LEFTMOVE both start the same 15-call slide in mainUpdate; only STOP lets the
/// arrows and model taps respond.
/// </summary>
public enum BUTTON_MODE{
    NONMODE = -1,
    RIGHTMOVE,
    LEFTMOVE,
    STOP
};

public class Slide_Script : Scene2DBase {
    /// <summary>
    /// Starts at STOP so the arrows are live as soon as the scene opens.
    /// </summary>
    public BUTTON_MODE ButtonFlug = BUTTON_MODE.STOP;
    public GUIStyle LeftArrow_Img;
    public GUIStyle RightArrow_Img;
    public GUIStyle LeftArrow_Img_base;
    public GUIStyle RightArrow_Img_base;
    /// <summary>
    /// Set in Start from screen percentages; both the arrow buttons and the press highlight test
    /// these rectangles.
    /// </summary>
    private Rect left_rec;
    private Rect right_rec;
    /// <summary>
    /// Counts mainUpdate calls during a slide; reaching 15 ends the slide and resets it to zero.
    /// </summary>
    private int UI_Timer = 0;
    private GameData game_data;

    public GUIStyle enemy_name_style;
    private string[] enemy_name = { "N!mDa", "paNd∀", "L0veLetteR"};
    /// <summary>
    /// Index 0 to 2 into enemy and enemyNameImg, starting at 0; the arrows wrap it around at both
    /// ends.
    /// </summary>
    private int enemy_number;
    private float enemy_alpha = 1;
    private float enemy_alpha_time;
    private float enemy_alpha_add_time = 3;

    /// <summary>
    /// Raised when a selection is confirmed while one_play_flag is false; enableFlag reports it.
    /// </summary>
    private bool chaek_falg;
    /// <summary>
    /// Set through endFlag; from then on every mainUpdate call requests the change to next_scene.
    /// </summary>
    private bool end_flag;
    private int count = 0;

    /// <summary>
    /// When true, confirming a selection changes straight to next_scene instead of raising
    /// chaek_falg.
    /// </summary>
    public bool one_play_flag = false;

    private WebCamTexture webcamTexture;
    /// <summary>
    /// The selected model eases toward max_scale_size and the other two toward min_scale_size.
    /// </summary>
    public Vector3 max_scale_size = new Vector3(1, 1, 1);
    public Vector3 min_scale_size = new Vector3(0.2f, 0.2f, 1);
    /// <summary>
    /// Slot order must match enemyNameImg and the tap object names checked per index in mainUpdate.
    /// </summary>
    public GameObject[] enemy = new GameObject[3];
    private GameObject camera_cube_pre;
    /// <summary>
    /// Speed of the arrow blink: alpha follows sin(Time.time * 5), repeating about every 1.26
    /// seconds.
    /// </summary>
    private float sintime = 5.0f;

    private UiAnimation ui_animation;

    private TapScreen tap_screen;

    private Texture2D[] enemyNameImg = new Texture2D[3];
    void Start() {
        base.Start();
        setFadeIn();
        game_data = gameObject.AddComponent<GameData>();
        
        // Font size scales with width, e.g. 5 * 1920 / 100 = 96 on a 1920-wide screen.
        enemy_name_style.fontSize = 5 * Screen.width / 100;
        ui_animation = gameObject.AddComponent<UiAnimation>();
        //ui初期化
        left_rec = new Rect(5f * Screen.width / 100f, 40f * Screen.height / 100f, 10f * Screen.width / 100f, 15f * Screen.height / 100f);
        // Both arrow rectangles are 10% of width by 15% of height at 40% down; on 1920x1080 the
        // left one sits at x 96 and this one at x 1632, each 192 by 162.
        right_rec = new Rect(85f * Screen.width / 100f, 40f * Screen.height / 100f, 10f * Screen.width / 100f, 15f * Screen.height / 100f);

        tap_screen = gameObject.AddComponent<TapScreen>();
        camera_cube_pre = Resources.Load("PreFab/Player/Cameara_Cube") as GameObject;

        // The cube is created at this object's pose, pushed 138 units along its own forward axis,
        // parented and given zero local rotation, so it stays in front of this object as it moves.
        GameObject camera_cube = (GameObject)Instantiate(camera_cube_pre, gameObject.transform.position, gameObject.transform.rotation);
        camera_cube.transform.Translate(new Vector3(0, 0, 138));
        camera_cube.transform.parent = gameObject.transform;
        camera_cube.transform.localEulerAngles = new Vector3(0, 0, 0);
        WebCamDevice[] devices = WebCamTexture.devices;
        // The feed starts only when at least one device exists, requesting 480x270 at 30 fps; the
        // 32 by 18 scale keeps the same 16:9 shape. Without a device webcamTexture stays null.
        if (devices.Length > 0)
        {
            webcamTexture = new WebCamTexture(480, 270, 30);
            camera_cube.renderer.material.mainTexture = webcamTexture;
            camera_cube.transform.localScale = new Vector3(32, 18, 1);
            webcamTexture.Play();
        }
        else
        {
            Debug.Log("notCamera");
        }

        // Requires an object tagged Light; it is placed 30 up and 30 back from this object, aimed
        // at the cube and parented so it follows.
        GameObject light = GameObject.FindWithTag("Light");
        light.transform.rotation = gameObject.transform.rotation;
        light.transform.position = gameObject.transform.position;
        light.transform.Translate(new Vector3(0, 30, -30));
        light.transform.LookAt(camera_cube.transform.position);
        light.transform.parent = transform;

        // Load order must match the enemy indexes, since OnGUI picks the image by enemy_number.
        enemyNameImg[0] = Resources.Load("Texture/GUI/TuningInsible/Inzible_Name_nimda") as Texture2D;
        enemyNameImg[1] = Resources.Load("Texture/GUI/TuningInsible/Inzible_Name_panda") as Texture2D;
        enemyNameImg[2] = Resources.Load("Texture/GUI/TuningInsible/Inzible_Name_loveletter") as Texture2D;
	}

    //Starte属性の処理
    public override void startGui(){
        useFadeIn();
    }

    // Update is called once per frame
    void Update() {
        //基底クラス
        sceneUpdate();
    }

    void OnGUI() {
        textEnable();
        returnkeyEable();

        // Drawn every frame from enemy_number, so the name changes the moment an arrow is pressed,
        // before the slide finishes.
        GUI.DrawTexture(new Rect(37.5f * Screen.width / 100, 75f * Screen.height / 100f, 30f * Screen.width / 100f, 20f * Screen.height / 100f), enemyNameImg[enemy_number]);

        GUI.Box(new Rect(5f * Screen.width / 100f, 40f * Screen.height / 100f, 10f * Screen.width / 100f, 15f * Screen.height / 100f), "", LeftArrow_Img_base);
        GUI.Box(new Rect(85f * Screen.width / 100f, 40f * Screen.height / 100f, 10f * Screen.width / 100f, 15f * Screen.height / 100f), "", RightArrow_Img_base);
        // Arrows are clickable only while stopped; during a slide the same images are drawn as
        // plain boxes in the else branch.
        if (ButtonFlug == BUTTON_MODE.STOP) {
            // Blinking tint; while ui_animation reports a press on a rectangle the tint becomes
            // opaque blue for the buttons drawn after it.
            GUI.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Sin(Time.time * sintime));
            if(ui_animation.pushButton(left_rec)){GUI.color = new Color(0.0f, 0.5f, 1.0f, 1 );}
            // Left arrow moves to the next index with wrap, e.g. 2 becomes 0.
            if (GUI.Button(left_rec, "", LeftArrow_Img)) {
                seUse();
                ButtonFlug = BUTTON_MODE.RIGHTMOVE;
                enemy_number++;
                if (enemy_number > 2) {
                    enemy_number = 0;
                }
            }
            if (ui_animation.pushButton(right_rec)) { GUI.color = new Color(0.0f, 0.5f, 1.0f, 1); }
            // Right arrow moves to the previous index with wrap, e.g. 0 becomes 2.
            if(GUI.Button(right_rec, "", RightArrow_Img)) {
                seUse();
                ButtonFlug = BUTTON_MODE.LEFTMOVE;
                enemy_number--;
                if (enemy_number < 0) {
                    enemy_number = 2;
                }
            }
        }
        else {
            GUI.Box(right_rec, "", RightArrow_Img);
                GUI.Box(left_rec, "", LeftArrow_Img);
        }
        guiUpdate();
    }
    /// <summary>
    /// Reports whether a selection was confirmed through the chaek_falg path.
    /// </summary>
    public bool enableFlag() {
        return chaek_falg;
    }


    public void endFlag() {
        end_flag = true;
    }
    /// <summary>
    /// webcamTexture is null when no device was found, hence the check.
    /// </summary>
    public override void changedSceneUpdate(){
        //ロード終わりに呼ばない
        //カメラ止める
        if (webcamTexture != null){
            webcamTexture.Stop();
        }

    }

    public override void backSceneUdate(){
        if (webcamTexture != null){
            webcamTexture.Stop();
        }
    }

    //シーン変更時に読ばれる
    public override void changedGui(){
        useFadeOut();
    }

    //基底クラスのUpdate
    public override void mainUpdate(){
        //指が触れた時
        if (ButtonFlug == BUTTON_MODE.STOP){
            // Each index accepts only a tap release whose hit object name matches its own model; a
            // match saves enemy_number through game_data.saveStage and plays the sound.
            if (enemy_number == 0){
                if (tap_screen.upScreen() == true && tap_screen.objectName() == "Nimda_anim5"){
                    game_data.saveStage(enemy_number);
                    seUse();
                    if(one_play_flag == false) { 
                        //フラグに値をいれてGUI描画後直ぐ消す
                        chaek_falg = true;
                        // count keeps the confirmed index alongside chaek_falg.
                        count = enemy_number;
                    }
                    else {
                        //前のclassに値を戻す
                        changeDelegate(next_scene);
                    }
                }
            }
            else if (enemy_number == 1)
            {
                if (tap_screen.upScreen() == true && tap_screen.objectName() == "panda.Mothon"){
                    game_data.saveStage(enemy_number);
                    seUse();
                    if (one_play_flag == false){
                        //フラグに値をいれてGUI描画後直ぐ消す
                        chaek_falg = true;
                        count = enemy_number;
                    }
                    else{
                        //前のclassに値を戻す
                        changeDelegate(next_scene);
                    }
                }
            }
            else if (enemy_number == 2){
                if (tap_screen.upScreen() == true && tap_screen.objectName() == "LoveLetter_fbx03"){
                    game_data.saveStage(enemy_number);
                    seUse();
                    Debug.Log("rerew");
                    if (one_play_flag == false){
                        //フラグに値をいれてGUI描画後直ぐ消す
                        chaek_falg = true;
                        count = enemy_number;
                    }
                    else{
                        //前のclassに値を戻す
                        changeDelegate(next_scene);
                    }
                }
            }
        }
        else if (ButtonFlug == BUTTON_MODE.LEFTMOVE || ButtonFlug == BUTTON_MODE.RIGHTMOVE){
            // The factor 3 * deltaTime is about 0.05 at 60 fps, so each call closes 5% of the gap;
            // after 15 calls roughly 0.95^15 ≈ 46% remains, which the snap below removes.
            UI_Timer++;
            // Layout rule for index n: model n goes to x 0.47 at max scale, model (n+1)%3 to the
            // left and model (n+2)%3 to the right at min scale.
            if(enemy_number == 0){
                enemy[0].transform.position = Vector3.Lerp(enemy[0].transform.position, new Vector3(0.47f, -4.7f, -9.6f), 3 * Time.deltaTime);
                enemy[1].transform.position = Vector3.Lerp(enemy[1].transform.position, new Vector3(-3.9f, -0.6f, -2.5f), 3 * Time.deltaTime);
                enemy[2].transform.position = Vector3.Lerp(enemy[2].transform.position, new Vector3(4.5f, -0.62f, -2.5f), 3 * Time.deltaTime);
                enemy[0].transform.localScale = Vector3.Lerp(enemy[0].transform.localScale, max_scale_size, 3 * Time.deltaTime);
                enemy[1].transform.localScale = Vector3.Lerp(enemy[1].transform.localScale, min_scale_size, 3 * Time.deltaTime);
                enemy[2].transform.localScale = Vector3.Lerp(enemy[2].transform.localScale, min_scale_size, 3 * Time.deltaTime);
            }
            else if (enemy_number == 1)
            {
                enemy[1].transform.position = Vector3.Lerp(enemy[1].transform.position, new Vector3(0.47f, -1.3f, -9.6f), 3 * Time.deltaTime);
                enemy[2].transform.position = Vector3.Lerp(enemy[2].transform.position, new Vector3(-4.04f, -0.77f, -2.5f), 3 * Time.deltaTime);
                enemy[0].transform.position = Vector3.Lerp(enemy[0].transform.position, new Vector3(4.7f, -1.37f, -2.5f), 3 * Time.deltaTime);
                enemy[1].transform.localScale = Vector3.Lerp(enemy[1].transform.localScale, max_scale_size, 3 * Time.deltaTime);
                enemy[2].transform.localScale = Vector3.Lerp(enemy[2].transform.localScale, min_scale_size, 3 * Time.deltaTime);
                enemy[0].transform.localScale = Vector3.Lerp(enemy[0].transform.localScale, min_scale_size, 3 * Time.deltaTime);
            }
            else if (enemy_number == 2)
            {
                enemy[2].transform.position = Vector3.Lerp(enemy[2].transform.position, new Vector3(0.47f, -0.77f, -2.5f), 3 * Time.deltaTime);
                enemy[0].transform.position = Vector3.Lerp(enemy[0].transform.position, new Vector3(-3.9f, -1.37f, -2.5f), 3 * Time.deltaTime);
                enemy[1].transform.position = Vector3.Lerp(enemy[1].transform.position, new Vector3(4.5f, -0.56f, -9.6f), 3 * Time.deltaTime);
                enemy[2].transform.localScale = Vector3.Lerp(enemy[2].transform.localScale, max_scale_size, 3 * Time.deltaTime);
                enemy[0].transform.localScale = Vector3.Lerp(enemy[0].transform.localScale, min_scale_size, 3 * Time.deltaTime);
                enemy[1].transform.localScale = Vector3.Lerp(enemy[1].transform.localScale, min_scale_size, 3 * Time.deltaTime);
            }

            // After 15 calls the slide ends: mode returns to STOP, positions and scales snap to
            // the exact targets above, and the newly selected model's animation starts.
            if (UI_Timer >= 15){
                ButtonFlug = BUTTON_MODE.STOP;
                UI_Timer = 0;
                if(enemy_number == 0){
                    NimdaSelectTrriger();
                    enemy[0].transform.position = new Vector3(0.47f, -4.7f, -9.6f);
                    enemy[1].transform.position = new Vector3(-3.9f, -0.6f, -2.5f);
                    enemy[2].transform.position = new Vector3(4.5f, -0.62f, -2.5f);

                    enemy[0].transform.localScale = max_scale_size;
                    enemy[1].transform.localScale = min_scale_size;
                    enemy[2].transform.localScale = min_scale_size;

                }
                else if(enemy_number == 1){
                    PandaSelectTrriger();
                    enemy[1].transform.position = new Vector3(0.47f, -1.3f, -9.6f);
                    enemy[2].transform.position = new Vector3(-4.04f, -0.77f, -2.5f);
                    enemy[0].transform.position = new Vector3(4.7f, -1.37f, -2.5f);

                    enemy[1].transform.localScale = max_scale_size;
                    enemy[2].transform.localScale = min_scale_size;
                    enemy[0].transform.localScale = min_scale_size;
                }
                else if (enemy_number == 2){
                    LoveSelectTrriger();
                    enemy[2].transform.position = new Vector3(0.47f, -0.77f, -2.5f);
                    enemy[0].transform.position = new Vector3(-3.9f, -1.37f, -2.5f);
                    enemy[1].transform.position = new Vector3(4.5f, -0.56f, -9.6f);

                    enemy[2].transform.localScale = max_scale_size;
                    enemy[0].transform.localScale = min_scale_size;
                    enemy[1].transform.localScale = min_scale_size;
                }                
            }
        }
        // Called on every mainUpdate; each clears its model's Select_Flug once Select_Motion_Time
        // has passed, or as soon as that model is no longer selected.
        NimdaRetrunStandard();
        LoveReturnStandard();
        PandaReturnStandard();

        //変更時
        if (end_flag) {
            changeDelegate(next_scene);
        }
    }

    //セレクト時のモーションに切り替わるトリガー
    private float Select_Motion_Time = 0.0f;
    /// <summary>
    /// Select_Motion_Time is shared by all three triggers, and each sets it to now plus its own
    /// hold. For example, if this fires at 10 s, the flag stays set until 14.03 s and is cleared on
    /// the first call after that.
    /// </summary>
    private void NimdaSelectTrriger() {
        Animator anim = enemy[0].GetComponent<Animator>();
        anim.SetBool("Select_Flug", true);
        Select_Motion_Time = Time.time + 4.03f;
    }

    /// <summary>
    /// Also clears the flag whenever index 0 is not selected, so sliding away during the hold ends
    /// the motion.
    /// </summary>
    private void NimdaRetrunStandard() {
        if (Time.time > Select_Motion_Time || enemy_number != 0) {
            Animator anim = enemy[0].GetComponent<Animator>();
            anim.SetBool("Select_Flug", false);

        }
    }


    private void LoveSelectTrriger() {
        Animator anim = enemy[2].GetComponent<Animator>();
        anim.SetBool("Select_Flug", true);
        Select_Motion_Time = Time.time + 3.08f;
    }

    /// <summary>
    /// Same rule as the index 0 check, applied to model 2.
    /// </summary>
    private void LoveReturnStandard() {
        if (Time.time > Select_Motion_Time || enemy_number != 2) {
            Animator anim = enemy[2].GetComponent<Animator>();
            anim.SetBool("Select_Flug", false);

        }
    }

    private void PandaSelectTrriger() {
        Animator anim = enemy[1].GetComponent<Animator>();
        anim.SetBool("Select_Flug", true);
        Select_Motion_Time = Time.time + 4.02f;
    }

    private void PandaReturnStandard() {
        if (Time.time > Select_Motion_Time || enemy_number != 1) {
            Animator anim = enemy[1].GetComponent<Animator>();
            anim.SetBool("Select_Flug", false);

        }
    }

}
