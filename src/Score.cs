/*
 * Tracks per-player scores for a boss fight and draws an animated result screen with Unity's
 * immediate-mode GUI. Start picks a 4:3 or 16:9 layout and a solo or multiplayer layout, and
 * precomputes every digit rectangle as a percentage of the screen size. Private counters such as
 * addPoint, addBreakPoint, Dead and getDamage change the local player's slot and broadcast it
 * through networkView RPCs. Outgoing values carry the player number in the millions so that
 * receivers know which slot to update. After a draw call sets start_flag, Update advances
 * explanState once per second, and onePlayDraw or maltiPlay reveals one more row of the result at
 * each state.
 */
using UnityEngine;

public class Score : MonoBehaviour {

/// <summary>
	/// boss 破壊時の加点
	/// </summary>

    const int breakAddPoint = 500;
    /// <summary>
    /// Background window texture and its rect, both chosen in Start from the aspect ratio and the
    /// play mode.
    /// </summary>
    Texture2D back_img;
	Rect back_rect;

	/// <summary>
	/// Column header icons for players 1 to 4 in multiplayer, loaded by maltiInit and placed by
	/// player_name_rect.
	/// </summary>
	Texture2D[] player_name_img = new Texture2D[4];
	Rect[] player_name_rect = new Rect[4];

	/// <summary>
	/// Score per player slot, where slot = player_number - 1. Other peers' slots arrive through
	/// setPoint, and onePlayDraw writes the solo result here.
	/// </summary>
	public int[] point = new int[4];

	/// <summary>
	/// Strip of ten digit glyphs. Digit d is sampled at u = d*0.1 with width 0.1, so 7 uses u 0.7
	/// to 0.8.
	/// </summary>
	Texture2D point_img;
	/// <summary>
	/// Filled only in the 16:9 multiplayer branch of Start, with rows 13% of the height apart and
	/// columns 4.8% of the width apart.
	/// </summary>
	public Rect[,] point_rect = new Rect[4,6];
	/// <summary>
	/// Placement badge rect per player column in multiplayer. Stage 6 of maltiPlay rebuilds all
	/// four every frame.
	/// </summary>
	public Rect[] rank_rect = new Rect[4];
	public Texture2D[] rank_img = new Texture2D[4];
	Texture2D rank_number_img;
	Rect[] rank_number_rect = new Rect[4];

	/// <summary>
	/// スコア制御用
	/// </summary>

	public int player_number;
	/// <summary>
	/// Participant count after Start. It bounds the per-player loops in the draw methods.
	/// </summary>
	public int player_count;
	/// <summary>
	/// Time.time when Start ran. timeLossPoint measures elapsed whole seconds from this value.
	/// </summary>
	float time;

	/// <summary>
	/// Bonus for a player flagged in endAttackFlag. addPointEnd adds it to attackPoints only when
	/// more than one player is present, and sendPoint adds it to point for a lone player.
	/// </summary>
	public int endPoint = 10000;		//終了時攻撃回数に入るポイント
	/// <summary>
	/// Filled by sort. rankNumber[k] is the slot of the player at sorted position k, and
	/// rankNumber2[k] is the placement index (0 = 1st) shown for that position.
	/// </summary>
	public int[] rankNumber = new int[4];
	public int[] rankNumber2 = new int[4];

	/// <summary>
	/// Knock-outs of the local player only. lossPoint and sendPoint deduct 500 for each one.
	/// </summary>
	public int deadCount;

	/// <summary>
	/// Each unit passed to addPoint is worth this much, so 3 units add 150, up to the 999999 clamp.
	/// </summary>
	int attackPoint			= 50;		//攻撃回数当たりポイント
	public int lessTimePoint 		= 100;		//経過時間あたりポイント

	int deadLessPoint		= 500;		//戦闘不能回数当たりポイント

	/// <summary>
	/// Parts broken per slot. addBreakPoint clamps it to 99 because the draw methods show only two
	/// digits.
	/// </summary>
	public int[] breakPoint = new int[4];

	/// <summary>
	/// Attack score per slot. addPoint keeps it at 999999 or below so the packed form does not
	/// spill into the next million.
	/// </summary>
	public int[] attackPoints = new int[4];

	/// <summary>
	/// One-element array so that RointDraws, which takes an int[], can draw it. In solo it is a
	/// budget that starts at 5000 and that getDamage lowers toward 0.
	/// </summary>
	public int[] damageLimit = new int[]{5000};

	/// <summary>
	/// Knock-out count per slot for display. Stage 3 of maltiPlay draws it as a single digit.
	/// </summary>
	public int[] deadPoint = new int[4];
	/// <summary>
	/// Set for a slot when that player runs addPointEnd, either locally or through setEndPoint.
	/// Stage 4 of maltiPlay draws a bonus row for flagged slots.
	/// </summary>
	public bool[] endAttackFlag = new bool[4];
	/// <summary>
	/// Solo time budget that starts at 10000. timeLossPoint lowers it by lessTimePoint for each
	/// elapsed second and floors it at 0.
	/// </summary>
	int[] timeLimit = new int[]{10000};

	/// <summary>
	/// 解説アニメーション進行用
	/// </summary>
	
	float explanTime;
	/// <summary>
	/// Seconds between animation stages.
	/// </summary>
	float explanAddTime		= 1.0f;
	/// <summary>
	/// Stage counter advanced by Update. The draw methods show every row whose threshold it has
	/// reached: stages 1 to 5 in solo and 1 to 6 in multiplayer.
	/// </summary>
	public int explanState;

	/// <summary>
	/// 数字解析用矩形
	/// </summary>
	Rect[,] attackRect = new Rect[4,6];
	Rect[,] partsRect = new Rect[4,6];
	Rect[,] deadRect = new Rect[4,6];
	Rect[,] lastAttackRect = new Rect[4,6];
	Rect[,] scoreRect = new Rect[4,6];
	Rect[,] rankRect = new Rect[4,6];
	/// <summary>
	/// Solo grade thresholds, compared with point[0] from index 0 (S) down to index 3 (C). A score
	/// at or below all four gives D. The values are assigned outside this code.
	/// </summary>
	public int[] rankLimit = new int[4];

	/// <summary>
	/// Solo grade images S, A, B, C, D, indexed by the grade that onePlayDraw computes.
	/// </summary>
	Texture2D[] one_rank_img = new Texture2D[5];

    /// <summary>
    /// Stage label for the share text. It stays empty for any scene that Start does not match.
    /// </summary>
    string stageName = string.Empty;


	GameData game_data;

	/// <summary>
	/// Set by addPointEnd and by the calcuScore RPC. onePlayDraw clears it on the frame it computes
	/// the solo score.
	/// </summary>
	public bool end_flag;
	/// <summary>
	/// Latched once the hp has been read, so the camera lookup runs only until it succeeds.
	/// </summary>
	public bool getPoint;
	public float hp_point;

	Texture2D multiImg;

    /// <summary>
    /// True for the 4:3 layout chosen in Start and false, the default, for 16:9. The draw methods
    /// choose the background crop and rect offsets from it.
    /// </summary>
    public bool drawType;

    /// <summary>
    /// Makes the multiplayer score merge and send at stage 5 run only once.
    /// </summary>
    bool maltiSetScore;
    /// <summary>
    /// Set after the solo score is computed. From then on every scoring method does nothing.
    /// </summary>
    bool end_game;
    /// <summary>
    /// Set by the first draw call. Until then Update leaves explanState at 0.
    /// </summary>
    bool start_flag;

    /// <summary>
    /// Style applied to the share button in ScoreTweet.
    /// </summary>
    public GUIStyle tweetButton;

	void Start(){

		// Needs an object tagged GameData that carries a GameData component. Otherwise
		// GetComponent is called on null and Start throws.
		game_data = GameObject.FindWithTag("GameData").GetComponent<GameData> ();
		/// <summary>
		/// プレイヤー番号割り当て
		/// 0〜3
		/// </summary>
		
		player_number = game_data.load_Player_number () + 1;
		player_count = game_data.load_MemberCount () + 1;
		time = Time.time;
        // The loaded scene name chooses the stage label. Any other scene leaves stageName empty.
        if (Application.loadedLevelName == "LoveLetterStage")
        {
            stageName = "LoveLetter";
        }
        else if (Application.loadedLevelName == "NimdaStage")
        {
            stageName = "Nimda";
        }
        else if (Application.loadedLevelName == "PandaStage")
        {
            stageName = "Panda";
        }
        
		// A false Full_HD_flag selects the 4:3 textures and rects and sets drawType. A true flag
		// selects 16:9 and leaves drawType false.
		if(!Window_Ratio.Full_HD_flag){

			drawType = true;

			// A load_OnePlay() result of 0 selects the solo layout, which fills only row 0 of each
			// rect array.
			if(game_data.load_OnePlay()==0){
				back_img = Resources.Load ("Texture/Score/ScoreWindow_solo_4_3") as Texture2D;

				oneInit();

				back_rect = new Rect(10/100.0f*Screen.width,10/100.0f*Screen.height,80/100.0f*Screen.width,80/100.0f*Screen.height);

				//攻撃回数描画位置計算
				for(int j=0;j<6;j++){
					// Columns sit 2.4% of the width apart. For example, attackRect column 3 starts
					// at 24.25 + 7.2 = 31.45% of the width. All positions are fixed here, so later
					// screen size changes do not move them.
					attackRect[0,j] = new Rect((24.25f+j*2.4f)/100.0f*Screen.width
					                              ,39.5f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					partsRect[0,j] = new Rect((34.25f+j*2.4f)/100.0f*Screen.width
					                              ,61.5f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					deadRect[0,j] = new Rect((52.0f+j*2.4f)/100.0f*Screen.width
					                              ,26.0f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					scoreRect[0,j] = new Rect((59.0f+j*2.4f)/100.0f*Screen.width
					                              ,47.5f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					// Row 0 of rankRect holds the solo grade image, which is wider than a digit.
					// onePlayDraw reads only column 0.
					rankRect[0,j] = new Rect((72.0f+j*2.4f)/100.0f*Screen.width
					                              ,68.0f/100.0f*Screen.height
					                              ,7.8f/100.0f*Screen.width
					                              ,15/100.0f*Screen.height);
				}
			}else{
				back_img = Resources.Load ("Texture/Score/ScoreWindow_multi_4_3") as Texture2D;
				back_rect = new Rect(10/100.0f*Screen.width
				                     ,7.5f/100.0f*Screen.height
				                     ,80/100.0f*Screen.width
				                     ,85/100.0f*Screen.height);
				maltiInit();
				
				// Four fixed header positions, one per player column.
				player_name_rect[0] = new Rect(30/100.0f*Screen.width
				                               ,13.75f/100.0f*Screen.height
				                               ,7.5f/100.0f*Screen.width
				                               ,8.5f/100.0f*Screen.height);
				player_name_rect[1] = new Rect(45.5f/100.0f*Screen.width
				                               ,13.75f/100.0f*Screen.height
				                               ,7.5f/100.0f*Screen.width
				                               ,8.5f/100.0f*Screen.height);
				player_name_rect[2] = new Rect(61f/100.0f*Screen.width
				                               ,13.75f/100.0f*Screen.height
				                               ,7.5f/100.0f*Screen.width
				                               ,8.5f/100.0f*Screen.height);
				player_name_rect[3] = new Rect(76.5f/100.0f*Screen.width
				                               ,13.75f/100.0f*Screen.height
				                               ,7.5f/100.0f*Screen.width
				                               ,8.5f/100.0f*Screen.height);

				//攻撃回数描画位置計算
				for(int i = 0; i<4; i++){
					for(int j=0;j<6;j++){
						// Player columns are 16% of the width apart and digits 2.4% apart. For
						// example, slot 1, column 0 starts at 26.75 + 16 = 42.75%.
						attackRect[i,j] = new Rect((26.75f+j*2.4f+i*16.0f)/100.0f*Screen.width
						                              ,30.3f/100.0f*Screen.height
						                              ,2.4f/100.0f*Screen.width
						                              ,10.0f/100.0f*Screen.height);
						partsRect[i,j] = new Rect((26.75f+j*2.4f+i*16.0f)/100.0f*Screen.width
						                              ,39.7f/100.0f*Screen.height
						                              ,2.4f/100.0f*Screen.width
						                              ,10.0f/100.0f*Screen.height);
						deadRect[i,j] = new Rect((26.75f+j*2.4f+i*16.0f)/100.0f*Screen.width
						                              ,49.0f/100.0f*Screen.height
						                              ,2.4f/100.0f*Screen.width
						                              ,10.0f/100.0f*Screen.height);
						lastAttackRect[i,j] = new Rect((26.75f+j*2.4f+i*16.0f)/100.0f*Screen.width
						                              ,59.0f/100.0f*Screen.height
						                              ,2.4f/100.0f*Screen.width
						                              ,10.0f/100.0f*Screen.height);

						scoreRect[i,j] = new Rect((26.75f+j*2.4f+i*16.0f)/100.0f*Screen.width
						                              ,68.0f/100.0f*Screen.height
						                              ,2.4f/100.0f*Screen.width
						                              ,10.0f/100.0f*Screen.height);
						rankRect[i,j] = new Rect((26.75f+j*2.4f+i*16.0f)/100.0f*Screen.width
						                              ,76.0f/100.0f*Screen.height
						                              ,2.4f/100.0f*Screen.width
						                              ,10.0f/100.0f*Screen.height);
					}
				}
				
				// Badge positions under each player column, used at stage 6 of maltiPlay.
				rank_rect[0] = new Rect(29.0f/100.0f*Screen.width
				                              ,75.75f/100.0f*Screen.height
				                              ,9.0f/100.0f*Screen.width
				                              ,13/100.0f*Screen.height);
				rank_rect[1] = new Rect(45.0f/100.0f*Screen.width
				                              ,75.75f/100.0f*Screen.height
				                              ,9.0f/100.0f*Screen.width
				                              ,13/100.0f*Screen.height);
				rank_rect[2] = new Rect(61.0f/100.0f*Screen.width
				                              ,75.75f/100.0f*Screen.height
				                              ,9.0f/100.0f*Screen.width
				                              ,13/100.0f*Screen.height);
				rank_rect[3] = new Rect(77.0f/100.0f*Screen.width
				                              ,75.75f/100.0f*Screen.height
				                              ,9.0f/100.0f*Screen.width
				                              ,13/100.0f*Screen.height);
			}
		}else{
			if(game_data.load_OnePlay()==0){
				back_img = Resources.Load ("Texture/Score/ScoreWindow_solo_16_9") as Texture2D;
				
				back_rect = new Rect(10/100.0f*Screen.width,10/100.0f*Screen.height,80/100.0f*Screen.width,80/100.0f*Screen.height);
				oneInit();
				//攻撃回数描画位置計算
				for(int j=0;j<6;j++){
					attackRect[0,j] = new Rect((26.25f+j*2.4f)/100.0f*Screen.width
					                              ,39.0f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					partsRect[0,j] = new Rect((26.25f+j*2.4f)/100.0f*Screen.width
					                              ,63.5f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					deadRect[0,j] = new Rect((50f+j*2.4f)/100.0f*Screen.width
					                              ,22.5f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					scoreRect[0,j] = new Rect((58.25f+j*2.4f)/100.0f*Screen.width
					                              ,47.5f/100.0f*Screen.height
					                              ,3.6f/100.0f*Screen.width
					                              ,15.0f/100.0f*Screen.height);
					rankRect[0,j] = new Rect((69.0f+j*2.4f)/100.0f*Screen.width
					                              ,71.0f/100.0f*Screen.height
					                              ,7.8f/100.0f*Screen.width
					                              ,15/100.0f*Screen.height);
				}

				
			}else{
				back_img = Resources.Load ("Texture/Score/ScoreWindow_multi_16_9") as Texture2D;
				
				back_rect = new Rect(2.5f/100.0f*Screen.width
				                     ,10.0f/100.0f*Screen.height
				                     ,95/100.0f*Screen.width
				                     ,80/100.0f*Screen.height);
				maltiInit();
				player_name_rect[0] = new Rect(25.0f/100.0f*Screen.width
				                               ,11.75f/100.0f*Screen.height
				                               ,9.5f/100.0f*Screen.width
				                               ,12.0f/100.0f*Screen.height);
				player_name_rect[1] = new Rect(43.5f/100.0f*Screen.width
				                               ,11.75f/100.0f*Screen.height
				                               ,9.5f/100.0f*Screen.width
				                               ,12.0f/100.0f*Screen.height);
				player_name_rect[2] = new Rect(63.0f/100.0f*Screen.width
				                               ,11.75f/100.0f*Screen.height
				                               ,9.5f/100.0f*Screen.width
				                               ,12.0f/100.0f*Screen.height);
				player_name_rect[3] = new Rect(81.0f/100.0f*Screen.width
				                               ,11.75f/100.0f*Screen.height
				                               ,9.5f/100.0f*Screen.width
				                               ,12.0f/100.0f*Screen.height);
				
				rank_rect[0] = new Rect(29.0f/100.0f*Screen.width
				                        ,77.75f/100.0f*Screen.height
				                        ,9.0f/100.0f*Screen.width
				                        ,13.0f/100.0f*Screen.height);
				rank_rect[1] = new Rect(45.0f/100.0f*Screen.width
				                        ,77.75f/100.0f*Screen.height
				                        ,9.0f/100.0f*Screen.width
				                        ,13.0f/100.0f*Screen.height);
				rank_rect[2] = new Rect(63.0f/100.0f*Screen.width
				                        ,77.75f/100.0f*Screen.height
				                        ,9.0f/100.0f*Screen.width
				                        ,13.0f/100.0f*Screen.height);
				rank_rect[3] = new Rect(82.0f/100.0f*Screen.width
				                        ,77.75f/100.0f*Screen.height
				                        ,9.0f/100.0f*Screen.width
				                        ,13.0f/100.0f*Screen.height);
				
				//点数描画位置計算
				for(int i = 0; i<4; i++){
					for(int j=0;j<6;j++){
						// Rows for slots 0 to 3 are 13% of the height apart, and digit columns are
						// 4.8% of the width apart.
						point_rect[i,j] = new Rect((50.0f+j*4.8f)
						                           /100.0f*Screen.width
						                           ,(24.0f+i*13.0f)
						                           /100.0f*Screen.height
						                           ,4.8f/100.0f*Screen.width
						                           ,20.0f/100.0f*Screen.height);
					}
				}
				
				//攻撃回数描画位置計算
				for(int i = 0; i<4; i++){
					for(int j=0;j<6;j++){
						// In 16:9 the player columns are 19% of the width apart. For example, slot
						// 2, column 5 starts at 24.25 + 12 + 38 = 74.25%.
						attackRect[i,j] = new Rect((24.25f+j*2.4f+i*19.0f)
						                           /100.0f*Screen.width
						                           ,26.0f/100.0f*Screen.height
						                           ,2.4f/100.0f*Screen.width
						                           ,10.0f/100.0f*Screen.height);
						partsRect[i,j] = new Rect((24.25f+j*2.4f+i*19.0f)
						                          /100.0f*Screen.width
						                          ,36.0f/100.0f*Screen.height, 
						                          2.4f/100.0f*Screen.width,
						                          10.0f/100.0f*Screen.height);
						deadRect[i,j] = new Rect((24.25f+j*2.4f+i*19.0f)
						                         /100.0f*Screen.width
						                         ,46.0f/100.0f*Screen.height,
						                         2.4f/100.0f*Screen.width,
						                         10.0f/100.0f*Screen.height);
						lastAttackRect[i,j] = new Rect((24.25f+j*2.4f+i*19.0f)
						                         /100.0f*Screen.width
						                         ,56.0f/100.0f*Screen.height
						                         ,2.4f/100.0f*Screen.width
						                         ,10.0f/100.0f*Screen.height);
						scoreRect[i,j] = new Rect((24.25f+j*2.4f+i*19.0f)
						                          /100.0f*Screen.width
						                          ,66.0f/100.0f*Screen.height
						                          ,2.4f/100.0f*Screen.width
						                          ,10.0f/100.0f*Screen.height);
						rankRect[i,j] = new Rect((24.25f+j*2.4f+i*19.0f)/100.0f*Screen.width
						                         ,76.0f/100.0f*Screen.height
						                         ,2.4f/100.0f*Screen.width
						                         ,10/100.0f*Screen.height);
					}
				}
			}
		}
		//数字リソース取得
		multiImg = Resources.Load ("Texture/Score/score_number_char") as Texture2D;
		
		//スコア用リソース取得
		point_img = Resources.Load ("Texture/Score/number") as Texture2D;
	}

    /// <summary>
    /// マルチ用画像取得
    /// </summary>
	void maltiInit(){
		// Icon index i belongs to player slot i. The badge index below is a placement, 0 for 1st
		// through 3 for 4th.
		player_name_img[0] = Resources.Load ("Texture/Score/Score_P1") as Texture2D;
		player_name_img[1] = Resources.Load ("Texture/Score/Score_P2") as Texture2D;
		player_name_img[2] = Resources.Load ("Texture/Score/Score_P3") as Texture2D;
		player_name_img[3] = Resources.Load ("Texture/Score/Score_P4") as Texture2D;
		
		rank_img[0] = Resources.Load ("Texture/Score/Score_1st") as Texture2D;
		rank_img[1] = Resources.Load ("Texture/Score/Score_2nd") as Texture2D;
		rank_img[2] = Resources.Load ("Texture/Score/Score_3rd") as Texture2D;
		rank_img[3] = Resources.Load ("Texture/Score/Score_4th") as Texture2D;
	}

    /// <summary>
    /// ソロプレイ用画像格納
    /// </summary>
	void oneInit(){
		// The order S to D matches grades 0 to 4 in onePlayDraw and RankConvert.
		one_rank_img [0] = Resources.Load ("Texture/Score/Score_S") as Texture2D;
		one_rank_img [1] = Resources.Load ("Texture/Score/Score_A") as Texture2D;
		one_rank_img [2] = Resources.Load ("Texture/Score/Score_B") as Texture2D;
		one_rank_img [3] = Resources.Load ("Texture/Score/Score_C") as Texture2D;
		one_rank_img [4] = Resources.Load ("Texture/Score/Score_D") as Texture2D;
	}

    /// <summary>
    /// 更新処理
    /// </summary>
	void Update(){
        // explanTime starts at 0, so the first frame after start_flag reaches state 1 at once.
        // Later states follow every explanAddTime seconds, so state 5 is reached about 4 seconds
        // later.
        if (start_flag && Time.time > explanTime)
        {
			explanTime = Time.time+explanAddTime;
			explanState ++;
		}

	}

    /// <summary>
    /// ソロプレイ時の描画計算処理
    /// </summary>
	public void onePlayDraw(){
        // Uses GUI calls, which Unity accepts only while running OnGUI, so callers must invoke
        // this from there every frame. Setting start_flag lets Update begin the stage timer.
        start_flag = true;
        if (end_flag)
        {
			// Clearing the flag first makes the score computation run on a single frame. end_game
			// then freezes every counter.
			end_flag = false;
						timeLossPoint ();
            // Example: 3 breaks, 40 s elapsed and 1200 damage give timeLimit 6000 and damageLimit
            // 3800, so the score is 1500 + 6000 + 3800 = 11300.
            point[player_number-1] = breakPoint[player_number-1] * breakAddPoint + timeLimit[0];

			point[player_number-1]+=damageLimit[0];
            end_game = true;
		}

		// Reads the hp from Player_Status on the object tagged MainCamera. The read is retried on
		// each frame until that object exists.
		if(!getPoint){
			GameObject cameraObject = GameObject.FindWithTag ("MainCamera");
			if(cameraObject!=null){
			Player_Status playerStatus = cameraObject.GetComponent<Player_Status> ();
			hp_point = playerStatus.hp;
			getPoint = true;
			}
		}


	

		if (!drawType) {
			// Draws only a cropped region of the background. The symbol cell partsRect[0,2] is
			// resized every frame to suit the smaller glyph.
			GUI.DrawTextureWithTexCoords (back_rect, back_img, new Rect (0.084f, 0.28f, 0.83f, 0.44f));

			partsRect[0,2].x = 31.35f*Screen.width/100;
			partsRect[0,2].width = 3.3f*Screen.width/100;
			partsRect[0,2].height = 7.5f*Screen.height/100;
			partsRect[0,2].y = 68.5f*Screen.height/100;
		} else {
			GUI.DrawTextureWithTexCoords (back_rect, back_img, new Rect (0.01f, 0.15f, 0.98f, 0.7f));
			partsRect[0,2].x = 39.3f*Screen.width/100;
			partsRect[0,2].width = 3.3f*Screen.width/100;
			partsRect[0,2].height = 7.5f*Screen.height/100;
			partsRect[0,2].y = 66.5f*Screen.height/100;
		}
		
		//アニメーション順番に描画
		if(explanState>=1){
			// Stage 1 shows the remaining time budget in the attackRect row.
			RointDraws(attackRect,timeLimit,player_count);
		}
		
		if(explanState>=2){
			int[] breakDigits = new int[2];
				
			// Splits the break count into tens and ones, so 12 gives 1,2 and 7 gives 0,7. A zero
			// tens digit leaves its cell blank.
			breakDigits[0] = breakPoint[0]/10;
			breakDigits[1] = breakPoint[0]-breakDigits[0]*10;
			
			if(breakDigits[0]!=0){
				GUI.DrawTextureWithTexCoords (partsRect[0,0], point_img, new Rect (breakDigits[0] * 0.1f, 0, 0.1f, 1));
			}
			GUI.DrawTextureWithTexCoords (partsRect[0,1], point_img, new Rect (breakDigits[1] * 0.1f, 0, 0.1f, 1));
			// The left half of multiImg follows, then the glyphs 5, 0, 0, which give the per-break
			// value breakAddPoint as a fixed image.
			GUI.DrawTextureWithTexCoords (partsRect[0,2], multiImg, new Rect (0, 0, 0.5f, 1));
			GUI.DrawTextureWithTexCoords (partsRect[0,3], point_img, new Rect (0.5f, 0, 0.1f, 1));
			GUI.DrawTextureWithTexCoords (partsRect[0,4], point_img, new Rect (0, 0, 0.1f, 1));
			GUI.DrawTextureWithTexCoords (partsRect[0,5], point_img, new Rect (0, 0, 0.1f, 1));
		}

		if(explanState>=3){
			// Stage 3 shows the remaining damage budget, and stage 4 the total score.
			RointDraws(deadRect,damageLimit,player_count);
		}
		
		if(explanState>=4){
			RointDraws(scoreRect,point,player_count);
		}
		
		if(explanState>=5){

			// Picks the first threshold that point[0] exceeds. With rankLimit {20000, 15000,
			// 10000, 5000}, a score of 11300 gives grade 2 (B), and a score equal to 10000 drops
			// to C.
			int grade = 0;
				
			if(point[0] > rankLimit[0]){
				grade = 0;

				// The S grade gets a new random tint each frame and a larger rect, which differs
				// between the two layouts.
				GUI.color = new Color(Random.Range(0.0f,1.0f)
				                      ,Random.Range(0.0f,1.0f)
				                      ,Random.Range(0.0f,1.0f)
				                      ,1.0f);
				if(!drawType){
                    rankRect[0, 0] = new Rect(66.5f*Screen.width/100.0f
					                         ,68.0f*Screen.height/100.0f
					                         ,12.5f*Screen.width/100.0f
					                         ,20.0f*Screen.height/100.0f);
				}else{
					rankRect[0,0] = new Rect(66.5f*Screen.width/100.0f
					                         ,65.0f*Screen.height/100.0f
					                         ,12.5f*Screen.width/100.0f
					                         ,20.0f*Screen.height/100.0f);
				}
			}else if(point[0] > rankLimit[1]){
				grade = 1;
			}else if(point[0] > rankLimit[2]){
				grade = 2;
			}else if(point[0] > rankLimit[3]){
				grade = 3;
			}else{
				grade = 4;
			}

			GUI.DrawTexture(rankRect[0,0],one_rank_img[grade]);
			// Resets the tint so that the share button and later GUI content are not coloured.
			GUI.color=new Color(1,1,1,1);

			// The share button appears from stage 5 onward and is redrawn every frame.
			ScoreTweet(grade);

		}

	}

    /// <summary>
    /// 複数プレイ用処理
    /// </summary>
	public void maltiPlay(){

        // Has the same OnGUI requirement as onePlayDraw. The symbol cells of every column are
        // resized each frame for the current layout.
        start_flag = true;
		if (!drawType) {
			GUI.DrawTextureWithTexCoords (back_rect, back_img, new Rect (0.084f, 0.28f, 0.83f, 0.44f));

			for (int i = 0; i < player_count; i++) {
				partsRect[i,2].height = 5.0f*Screen.height/100;
				partsRect[i,2].y = 38.8f*Screen.height/100;

				deadRect[i,1].height = 5.0f*Screen.height/100;
				deadRect[i,1].y = 48.8f*Screen.height/100;
				deadRect[i,2].height = 5.0f*Screen.height/100;
				deadRect[i,2].y = 48.8f*Screen.height/100;
			}
		} else {
			GUI.DrawTextureWithTexCoords (back_rect, back_img, new Rect (0.01f, 0.13f, 0.98f, 0.74f));
			for (int i = 0; i < player_count; i++) {
				partsRect[i,2].height = 5.0f*Screen.height/100;
				partsRect[i,2].y = 42.8f*Screen.height/100;
				
				deadRect[i,1].height = 5.0f*Screen.height/100;
				deadRect[i,1].y = 51.8f*Screen.height/100;
				deadRect[i,2].height = 5.0f*Screen.height/100;
				deadRect[i,2].y = 51.8f*Screen.height/100;
			}
		}
		
		///<summary>
		/// 各プレイヤーのアイコンを描画
		/// </summary>

		for(int i=0; i< player_count; i++){
			GUI.DrawTexture(player_name_rect[i],player_name_img[i]);
		}

		// Runs every frame, so placements follow the latest scores received through setPoint.
		sort ();
		
		//アニメーション順番に描画
		if(explanState>=1){
			// Stage 1 shows each player's attack score as last received.
			RointDraws(attackRect,attackPoints,player_count);
		}
		
		if(explanState>=2){
			for(int i = 0; i<player_count; i++){
				int[] breakDigits = new int[2];
				
				breakDigits[0] = breakPoint[i]/10;
				breakDigits[1] = breakPoint[i]-breakDigits[0]*10;
				
				if(breakDigits[0]!=0){
					GUI.DrawTextureWithTexCoords (partsRect[i,0], point_img, new Rect (breakDigits[0] * 0.1f, 0, 0.1f, 1));
				}
				GUI.DrawTextureWithTexCoords (partsRect[i,1], point_img, new Rect (breakDigits[1] * 0.1f, 0, 0.1f, 1));
				GUI.DrawTextureWithTexCoords (partsRect[i,2], multiImg, new Rect (0, 0, 0.5f, 1));
				GUI.DrawTextureWithTexCoords (partsRect[i,3], point_img, new Rect (0.5f, 0, 0.1f, 1));
				GUI.DrawTextureWithTexCoords (partsRect[i,4], point_img, new Rect (0, 0, 0.1f, 1));
				GUI.DrawTextureWithTexCoords (partsRect[i,5], point_img, new Rect (0, 0, 0.1f, 1));
			}
		}
		if (explanState >= 3) {
			for(int i = 0; i<player_count; i++){
				
				// 戦闘不能
				GUI.DrawTextureWithTexCoords (deadRect[i,0], point_img, new Rect (deadPoint[i] * 0.1f, 0, 0.1f, 1));
				GUI.DrawTextureWithTexCoords (deadRect[i,1], multiImg, new Rect (0, 0, 0.5f, 1));
				// Tints the right half of multiImg and the three digits after it. The colour is
				// reset once each column is done.
				GUI.color = new Color (1, 0.5f, 0.4f, 1);
				GUI.DrawTextureWithTexCoords (deadRect[i,2], multiImg, new Rect (0.5f, 0, 0.5f, 1));
				GUI.DrawTextureWithTexCoords (deadRect[i,3], point_img, new Rect (0.5f, 0, 0.1f, 1));
				GUI.DrawTextureWithTexCoords (deadRect[i,4], point_img, new Rect (0, 0, 0.1f, 1));
				GUI.DrawTextureWithTexCoords (deadRect[i,5], point_img, new Rect (0, 0, 0.1f, 1));
				GUI.color = new Color (1, 1, 1, 1);
            }
		}

		if(explanState>=4){
            for (int i = 0; i < player_count; i++)
            {
					// Flagged players get the glyphs 3, 0, 0, 0 in columns 2 to 5 of their row.
					if(endAttackFlag[i]){
						//終了時に残っていた攻撃回数描画
						GUI.DrawTextureWithTexCoords (lastAttackRect[i,2], point_img, new Rect (0.3f, 0, 0.1f, 1));
						GUI.DrawTextureWithTexCoords (lastAttackRect[i,3], point_img, new Rect (0, 0, 0.1f, 1));
						GUI.DrawTextureWithTexCoords (lastAttackRect[i,4], point_img, new Rect (0, 0, 0.1f, 1));
						GUI.DrawTextureWithTexCoords (lastAttackRect[i,5], point_img, new Rect (0, 0, 0.1f, 1));
					}
            }
		}
		
		if(explanState>=5){
			RointDraws(scoreRect,point,player_count);
		}

        // Runs once, on the first frame at stage 5. The local slot gains its attack score plus 500
        // per break: 0 + 400 + 3*500 = 1900, for example. sendPoint then deducts knock-outs and
        // broadcasts the result.
        if (explanState == 5 && !maltiSetScore)
        {
			//攻撃回数を点数に反映
            point[player_number - 1] += attackPoints[player_number - 1] + breakPoint[player_number - 1] * breakAddPoint;
			sendPoint();
            
            maltiSetScore = true;
		}

		if(explanState>=6){
			// Walks the sorted positions cnt in order. For each one it scans the player columns
			// for slot rankNumber[cnt] and draws the badge rank_img[rankNumber2[cnt]] there, until
			// player_count badges are drawn.
			int cnt=0;
			while(cnt!=player_count){
			for(int i=0;i<player_count && cnt!=player_count;i++){
				if(i == rankNumber[cnt]){
					if(rankNumber2[cnt] == 0){
						if(drawType){
							// The base rects are rebuilt before the top-placed column is enlarged,
							// so the enlargement does not grow on every frame. Only placement 0
							// flashes with a random tint.
							rank_rect[0] = new Rect(29.0f/100.0f*Screen.width
							                                ,75.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[1] = new Rect(45.0f/100.0f*Screen.width
							                                ,75.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[2] = new Rect(61.0f/100.0f*Screen.width
							                                ,75.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[3] = new Rect(77.0f/100.0f*Screen.width
							                                ,75.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[i]=new Rect(rank_rect[i].x-3.25f/100.0f*Screen.width
							                           ,rank_rect[i].y-5.0f/100.0f*Screen.height
							                           ,rank_rect[i].width+2.5f/100.0f*Screen.width
							                           ,rank_rect[i].height+10.0f/100.0f*Screen.height);
						}else{
							rank_rect[0] = new Rect(29.0f/100.0f*Screen.width
							                                ,77.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[1] = new Rect(45.0f/100.0f*Screen.width
							                                ,77.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[2] = new Rect(63.0f/100.0f*Screen.width
							                                ,77.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[3] = new Rect(82.0f/100.0f*Screen.width
							                                ,77.75f/100.0f*Screen.height
							                                ,9.0f/100.0f*Screen.width
							                                ,13.0f/100.0f*Screen.height);
							rank_rect[i]=new Rect(rank_rect[i].x-1.25f/100.0f*Screen.width
							                           ,rank_rect[i].y-4.0f/100.0f*Screen.height
							                           ,rank_rect[i].width+2.5f/100.0f*Screen.width
							                           ,rank_rect[i].height+8.0f/100.0f*Screen.height);
						}
						GUI.color = new Color(Random.Range(0.0f,1.0f)
						                      ,Random.Range(0.0f,1.0f)
						                      ,Random.Range(0.0f,1.0f)
						                      ,1.0f);
						GUI.DrawTexture(rank_rect[i],rank_img[rankNumber2[cnt]]);
						GUI.color = new Color(1,1,1,1);
					}else{
						GUI.DrawTexture(rank_rect[i],rank_img[rankNumber2[cnt]]);
					}
					cnt++;
				}
			}
			}
		}
	}

	// 数字描画関数
	void RointDraws(Rect[,] argRect,int[] point,int count){
		// Splits each of the first count values into six decimal digits and draws glyph d at
		// column j of row i in argRect.
		for (int i = 0; i < count; i++) {

			
			int[] digits = new int[6];
			
			digits[0] = point[i] / 100000;
			digits[1] = (point[i] - digits [0] * 100000) / 10000;
			digits[2] = (point[i] - digits [0] * 100000 - digits[1] * 10000) / 1000;
			digits[3] = (point[i] - digits [0] * 100000 - digits[1] * 10000 - digits[2] * 1000) / 100;
			digits[4] = (point[i] - digits [0] * 100000 - digits[1] * 10000 - digits[2] * 1000 - digits[3] * 100) / 10;
			digits[5] = point[i] - digits [0] * 100000 - digits[1] * 10000 - digits[2] * 1000 
            - digits[3] * 100 - digits[4] * 10;
			
			float drawSize;
			bool drawDigit = false;
			
			
			// Leading zeros are skipped. Once a nonzero digit appears, every later digit is drawn,
			// and the last one always is, so 11300 fills columns 1 to 5 and 0 shows a single 0.
			for (int j =0; j<digits.Length; j++) {
				drawSize = digits[j] * 0.1f;
				
				if(digits[j]!=0){
					drawDigit = true;
				}
				
				if(j == digits.Length-1){
					drawDigit = true;
				}
				if(drawDigit){
				GUI.DrawTextureWithTexCoords (argRect[i,j], point_img, new Rect (drawSize, 0, 0.1f, 1));
				}
			}
		}
	}

	public void maltiPlayDraw(){
		// Public entry point that only forwards to maltiPlay.
		maltiPlay ();
	}
	
	//参加人数分のみソートする処理

	void sort(){
		// Copies all four slots, not just player_count. Unused slots keep their values, usually 0,
		// and join the ordering.
		int[] sortPoint = new int[4];
		
		for (int k = 0; k<sortPoint.Length; k++) {
			sortPoint [k] = point [k];
		}
		
		int cnt, i, work;
		
		// Bubble sort from the end of the array leaves sortPoint in descending order.
		for (cnt = 0; cnt < sortPoint.Length-1; cnt++) {
			for (i = sortPoint.Length -1 ; i > cnt; i--) {
				if (sortPoint [i] > sortPoint [i - 1]) {
					work = sortPoint [i];
					sortPoint [i] = sortPoint [i - 1];
					sortPoint [i - 1] = work;
				}
			}	
		}
		
		bool found = false;
		int position;
		int slot;
		
		// Maps each sorted value back to a slot. When a tie matches a second slot, position moves
		// on so tied players take consecutive positions. For points {300, 500, 300, 0}, rankNumber
		// becomes {1, 0, 2, 3}.
		for (position = 0; position < sortPoint.Length; position++) {
			found = false;
			for(slot = 0; slot < sortPoint.Length; slot++){
				if(sortPoint[position]==point[slot]){
					if(found){
						position++;
						rankNumber[position] = slot;
					}else{
						found = true;
						rankNumber[position] = slot;
					}
				}
			}
		}

		// Gives tied slots the same placement. In the same example rankNumber2 becomes {0, 1, 1,
		// 3}, which shows 1st, 2nd, 2nd and 4th. sortFlags stops a tie group from being counted
		// twice.
		bool[] sortFlags = new bool[4];
		int tieCount = 0;

		for(int j =0; j<sortPoint.Length;j++){
			tieCount = 0;
			for(int jj = 0; jj<sortPoint.Length;jj++){
				if(sortPoint[j]==point[jj]){

					if(!sortFlags[jj]){
					rankNumber2[j+tieCount] = j;
					sortFlags[jj] = true;
					tieCount++;
					}
				}
			}
		}
	}
	
	//攻撃回数加算処理
	private void addPoint(int argPoint){
        if (!end_game)
        {
			// Three units add 150. The total is clamped to 999999 before packing so that the
			// player number survives decoding.
			attackPoints [player_number - 1]+=argPoint*attackPoint;
			if(attackPoints[player_number-1]>=1000000){
                attackPoints[player_number - 1] = 999999;
			}
			// Adds the player number in the millions, so player 2 with 350 sends 2000350.
			// setAttackPoint on each peer recovers slot 1 and the value 350, and the local copy is
			// unpacked right after the send.
			attackPoints [player_number - 1]+=player_number*1000000;
			
			base.networkView.RPC("setAttackPoint",RPCMode.Others
			                     ,attackPoints[player_number-1]);
			attackPoints [player_number - 1]-=player_number*1000000;
		}
	}

	//終了時に残した攻撃回数の加算を行う処理
	private void addPointEnd(int argPoint){
        if (!end_game)
        {
           
            // In multiplayer the end bonus is added before addPoint so that its broadcast already
            // includes it. In solo, sendPoint adds the bonus to point instead.
            if (player_count != 1)
            {
                attackPoints[player_number - 1] += endPoint;
            }
            addPoint(argPoint);
			endAttackFlag[player_number-1] = true;
			
			// Sends the 0-based slot index directly, not a packed value.
			base.networkView.RPC ("setEndPoint", RPCMode.Others, player_number-1);
			
			// RPCMode.All sets end_flag on every peer, this one included, and the next line also
			// sets it locally.
			base.networkView.RPC ("calcuScore", RPCMode.All);
			end_flag = true;
		}
	}
	
	//パーツ破壊回数の加算を行う処理
	private void addBreakPoint(){
        if (!end_game)
        {
			breakPoint[player_number-1]++;
			// Clamped to 99 because only two digits are drawn. The same packing as in addPoint
			// follows.
			if(breakPoint[player_number-1]>=100){
				breakPoint[player_number-1] = 99;
			}
			breakPoint[player_number-1] += player_number*1000000;
			
			base.networkView.RPC("setBreakPoint",RPCMode.Others
			                     ,breakPoint[player_number-1]);
			breakPoint[player_number-1]-= player_number*1000000;
		}
	}
	
	//戦闘不能時の減点を行う処理
	private void Dead(int argNumber){
		// Counts only when argNumber equals the 1-based local player number. Knock-outs of other
		// players arrive through setDeadPoint.
		if(player_number == argNumber){
			deadCount++;
			deadPoint[player_number-1]++;
			base.networkView.RPC("setDeadPoint",RPCMode.Others,player_number-1);
		}
	}
	
	//減点を加算する処理
	private void lossPoint(){
        if (!end_game)
        {
			// Deducts 500 for every recorded knock-out, using the whole deadCount. Comparing the
			// packed value with player_number million floors the score at 0 before it is sent and
			// unpacked.
			point[player_number-1] -= deadLessPoint*deadCount;
			point[player_number-1]+= player_number*1000000;
			if(point[player_number-1]<=player_number*1000000){
				point[player_number-1]= player_number*1000000;
			}
			//減点した結果を送る
			base.networkView.RPC ("setPoint", RPCMode.Others, point[player_number - 1]);
			point[player_number-1] -= player_number*1000000;
		}
	}
	//得点を送信する
	private void sendPoint(){
        if (!end_game)
        {
			// The final score is the current point plus the end bonus (which addPointEnd already put in
			// attackPoints when more than one player is present), minus 500 per knock-out, clamped to
			// 0..999999 inside the packed form.
			if(endAttackFlag[player_number-1] && player_count == 1){
				// Example: player 2 with 1200 and 3 knock-outs drops to -300 and packs to 1999700.
				// That is raised to 2000000, so every peer receives 0.
				point[player_number-1]+=endPoint;
			}
			point[player_number-1] -= deadLessPoint*deadCount;
			point[player_number-1]+= player_number*1000000;
			if(point[player_number-1]<=player_number*1000000){
				point[player_number-1]= player_number*1000000;
			}
			
			// The upper clamp keeps the value inside its own million, so a packed score never
			// exceeds player_number million plus 999999.
			if(point[player_number-1]>=player_number*1000000+1000000){
				point[player_number-1]= player_number*1000000+999999;
			}

			
			// Logs the packed form, with the player number in the millions.
			Debug.Log ("Point"+point[player_number-1]);
			base.networkView.RPC ("setPoint", RPCMode.Others, point[player_number - 1]);
			point[player_number-1] -= player_number*1000000;
		}
	}

	//経過時間から減点する処理
	private void timeLossPoint(){
        if (!end_game)
        {
			// Elapsed seconds are truncated, so 40.9 s counts as 40 and 10000 becomes 6000. From
			// 100 s onward the budget stays at 0.
			timeLimit[0]-=lessTimePoint*(int)(Time.time - time);
			if(timeLimit[0]<0){
				timeLimit[0]=0;
			}
		}
	}
	
	//ダメージから減点する処理
	private void getDamage(float argDamage){
        if (!end_game)
        {
			// Damage is truncated toward zero, so 12.7 subtracts 12, and the budget never falls
			// below 0.
			damageLimit[0]-=(int)argDamage;
			
			if(damageLimit[0]<0){
				damageLimit[0]=0;
			}
		}
	}
	
	
	[RPC]
	void setPoint(int argPoint){
		// Decodes the packed form, so 3004500 gives player 3, and point[2] becomes 4500. A player
		// number outside 1 to 4 is ignored.
		int work = argPoint/1000000;
		if(work < 1 || work > point.Length){
			return;
		}
		point[work-1]=argPoint - work*1000000;
	}
	
	[RPC]
	void setBreakPoint(int argPoint){
		// Uses the same packing as setPoint, applied to the breakPoint slot.
		int work = argPoint/1000000;
		if(work < 1 || work > breakPoint.Length){
			return;
		}
		breakPoint[work-1]=argPoint - work*1000000;
	}
	
	[RPC]
	void setAttackPoint(int argPoint){
		// Uses the same packing as setPoint, applied to the attackPoints slot.
		int work = argPoint/1000000;
		if(work < 1 || work > attackPoints.Length){
			return;
		}
		attackPoints[work-1]=argPoint - work*1000000;
	}
	
	[RPC]
	void setDeadPoint(int argPoint){
		// Receives a 0-based slot index. Each call adds one knock-out to that slot, and indices
		// outside 0 to 3 are ignored.
		if(argPoint < 0 || argPoint >= deadPoint.Length){
			return;
		}
		deadPoint[argPoint]++;
	}
	[RPC]
	void setEndPoint(int argPoint){
		// Receives a 0-based slot index and ignores any value outside 0 to 3.
		if(argPoint < 0 || argPoint >= endAttackFlag.Length){
			return;
		}
		endAttackFlag[argPoint]=true;
	}
	
	[RPC]
	void calcuScore(){
		// Arrives on every peer from addPointEnd. onePlayDraw consumes the flag.
		end_flag = true;
	}

    void ScoreTweet(int rank) {

        // GUI.Button returns true only on the frame of the click, so the page opens once per
        // press.
        if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.9f, Screen.width * 0.1f, Screen.height * 0.1f), "Rank Share", tweetButton))
        {
            // Builds the tweet intent text from the stage name, the solo score point[0] and the
            // grade letter, escapes it for the query string and opens it through the platform.
            Application.OpenURL("http://twitter.com/intent/tweet?"
                + "text=" + WWW.EscapeURL("討伐キャラ" + stageName + " スコア " + point[0] + " ランク "
            + RankConvert(rank) + " #カシカセカイ ダウンロード https://play.google.com/store/apps/details?id=com.BrivaVel.KASHIKA"));

        }
    }

    /// <summary>
    /// Maps grades 0 to 4 to S, A, B, C and D. Any other value returns an empty string.
    /// </summary>
    string RankConvert(int rank) {
        string rankConvert = string.Empty;
        if (rank == 0)
        {
            rankConvert = "S";
        }
        else if (rank == 1)
        {
            rankConvert = "A";
        }
        else if(rank==2){
            rankConvert = "B";
        }
        else if (rank == 3) {
            rankConvert = "C";
        }
        else if (rank == 4)
        {
            rankConvert = "D";
        }

        return rankConvert;
    }
}
