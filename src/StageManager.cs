/*
 * Runs one stage each frame. It caches camera, player, enemy and coin positions, hands them to the
 * camera, background, enemy, player and cloud managers, then checks collisions by squared
 * distance. Awake builds enemy and cloud pools sized from the screen aspect. Start subscribes to
 * the per-frame, 20 ms, 180 s and multiplayer game-over events, then fetches players before sizing
 * the collision arrays, which depend on player count. Every 180 s, if the camera is high, the
 * whole stage shifts 8000 units down. The loop indices i and j are fields that the collision
 * handlers read.
 */
using UnityEngine;

public class StageManager : MonoBehaviour
{
    public Transform prefabEnemy;
    public Transform prefabCloud;

    private float deltaTime;
    private bool isDisabled_OnEventUpdateEvery20ms = false;
    /// <summary>
    /// The x part is rewritten for each enemy as 0.05 times its x scale, so the collision point
    /// mirrors with the sign of that scale; y stays at -0.05.
    /// </summary>
    private Vector3 offsetEnemy = new Vector3(0.05f, -0.05f, 0f);

    public PlayerManager managerPlayer;
    public EnemyManager managerEnemy;
    public CoinManager managerCoin;
    public CloudManager managerCloud;
    public CameraManager managerCamera;
    public BackgroundParallax managerBGParallax;


    private Transform[] transPlayer;
    private Transform[] transEnemy;
    private Vector3[] posPlayer;
    private Vector3[] posEnemy;
    private Vector3[] posEnemy_ForCollision;
    private Vector3[] posCoin;

    private float magniX, magniY;
    /// <summary>
    /// These are squared radii compared against squared distances, avoiding a square root: 4.41 is
    /// 2.1², 0.9025 is 0.95² and 1.44 is 1.2².
    /// </summary>
    private float collisionSqrDistance_P2E = 4.41f;		// the collider of enemy is too big
    private float collisionSqrDistance_P2C = 0.9025f;		// coin
    private float collisionSqrDistance_P2P = 1.44f;			// character

    // 1. P2SB
    private float bottomBorderOffset_Player;

    // 2. P2E
    private bool[,] collisionMatrix_P2P;
    /// <summary>
    /// Each entry records whether a pair overlapped on the previous frame, so enter handlers fire
    /// only on the first overlapping frame.
    /// </summary>
    private bool[,] collisionMatrix_P2E;

    // 3. P2G
    private float collisionHeight_P2G = -0.2f;

    [System.NonSerialized]
    public GUIManagerBase managerGUI;
    /// <summary>
    /// This is the height at which each player last scored, and it is shifted with the stage so
    /// comparisons stay consistent.
    /// </summary>
    private float[] scoreRecordHeight;
    private bool activeScore = true;

    private bool[] activePlayer;
    private bool[] disabledPlayer;
    /// <summary>
    /// A true entry is skipped in coin checks, and every entry starts true.
    /// </summary>
    public bool[] disabledCoin;

    private Transform transCam;
    private float camPosY;

    /// <summary>
    /// The collision handlers take no parameters and use these fields as the current player (i) and
    /// the other player, enemy or coin (j), so they are only meaningful inside CollisionDetect.
    /// </summary>
    private int i, j;
    private float horizontalDistance;
    private float verticalDistance;

    void OnEventOnUpdate()
    {
        // Positions must be cached first so that every manager and the collision pass see this
        // frame's values.
        GetPos();

        deltaTime = Time.deltaTime;

        // camPosY is passed by ref, so the camera manager may change it before the background,
        // enemies and clouds use it.
        this.managerCamera.OnUpdate(ref this.camPosY, this.posPlayer, deltaTime);
        this.managerBGParallax.OnUpdate(this.camPosY);
        this.managerEnemy.OnUpdate(this.posEnemy, this.camPosY, deltaTime);
        this.managerPlayer.OnUpdate(this.posPlayer, deltaTime);
        this.managerCloud.OnUpdate(camPosY, deltaTime);

        CollisionDetect();
    }


    /// <summary>
    /// each 20ms
    /// </summary>
    void OnEventUpdateEvery20ms()
    {
        // After Stop only coin updates end here; the per-frame and 180 s handlers stay subscribed.
        if (this.isDisabled_OnEventUpdateEvery20ms)
        {
            return;
        }
        this.managerCoin.OnFixedUpdate(this.camPosY);
    }

    /// <summary>
    /// each 180s
    /// </summary>
    void UpdateEvery180s()
    {
        this.managerCloud.ParallelMoveClouds(this.camPosY);

        // Example: at camera y 3100, the camera, enemies, players, score heights and every manager
        // shift to about -4900. The ground height is also moved to -20000 for good, so the -0.2
        // ground check no longer applies after the first shift.
        if (this.camPosY > 3000f)
        {
            float distanceY = -8000f;

            this.collisionHeight_P2G = -20000f;

            this.transCam.Translate(0, distanceY, 0);
            for (i = 0; i < transEnemy.Length; i++)
            {
                transEnemy[i].Translate(0, distanceY, 0);
            }
            for (i = 0; i < transPlayer.Length; i++)
            {
                transPlayer[i].Translate(0, distanceY, 0, Space.World);	// transform.Translate, for CharacterController, must be Space.World
                this.scoreRecordHeight[i] += distanceY;
            }

            this.managerEnemy.OnStageParallelMove(distanceY);
            this.managerCloud.OnStageParallelMove(distanceY);
            this.managerCoin.OnStageParallelMove(distanceY);
            this.managerBGParallax.OnStageParallelMove(distanceY);

            Anim_Effect_Helper.Instance.OnStageParallelMove(distanceY);
        }
    }

    public void Stop()
    {
        // Stop is subscribed to the multiplayer game-over event, so it runs when that event fires.
        this.isDisabled_OnEventUpdateEvery20ms = true;

        this.managerEnemy.Stop();
        this.managerCloud.Stop();
        this.managerPlayer.Stop();
    }


    void Awake()
    {
        this.managerCamera.Initialize_OnAwake();
        this.managerBGParallax.Initialize();

        Initialize();
    }

    void Start()
    {
        // A 60 fps target keeps normal play below the 70 fps that AntiSpeedHack counts as illegal.
        Application.targetFrameRate = 60;
        this.managerGUI = FindObjectOfType<GUIManagerBase>();

        EventHelper.Instance.EventOnUpdate += OnEventOnUpdate;
        EventHelper.Instance.EventUpdateEvery20ms += OnEventUpdateEvery20ms;
        EventHelper.Instance.EventUpdateEvery180s += UpdateEvery180s;
        EventHelper.Instance.Event_GameOver_Multiplayer += Stop;

        // The player transforms must exist before posPlayer, vs mode and the collision arrays,
        // which are all sized from their count.
        this.transPlayer = this.managerPlayer.Initialize_OnStart();

        this.posPlayer = new Vector3[this.transPlayer.Length];

        if (this.transPlayer.Length > 1)
        {
            // Vs mode turns scoring off and empties posCoin. Initialize_ForCollision runs
            // afterwards, so disabledCoin is sized for zero coins.
            Initialize_ForVsMode();
        }

        Initialize_ForCollision();

        // First get value of posXPlayer
        GetPos();
    }

    void Initialize()
    {
        this.transCam = Camera.main.transform;

        // zeroWorldY is the world y of the bottom viewport edge. Each sceneBottom value is the
        // negated camera-to-bottom distance with a margin of 1.9, 1.2 or 0.5.
        float zeroWorldY = Camera.main.ViewportToWorldPoint(Vector3.zero).y;

        float sceneBottomY_ForEnemy = -(transCam.position.y - zeroWorldY + 1.9f);
        float sceneBottomY_ForCloud = -(transCam.position.y - zeroWorldY + 1.2f);
        float sceneBottomY_ForCoin = -(transCam.position.y - zeroWorldY + 0.5f);

        // Example: at 1920 by 1080, 16 times 1.778 divided by 2, plus 2, gives an offset of about
        // -16.22 below the camera.
        this.bottomBorderOffset_Player = -(16f * ((float)Screen.height / Screen.width) / 2f + 2f);

        // The expression runs left to right in float, so there is no integer division. Example at
        // 1920 by 1080: 16 / 6.8 × 1.778 ≈ 4.18, ceiling 5, plus 1 gives 6 enemies; clouds work
        // out the same way to 5.
        int iEnemyNumOnEachStage = (1 + Mathf.CeilToInt(16f / Const.F_ENEMY_DISTANCE * Screen.height / Screen.width));
        this.transEnemy = new Transform[iEnemyNumOnEachStage];
        this.posEnemy = new Vector3[this.transEnemy.Length];
        this.posEnemy_ForCollision = new Vector3[this.transEnemy.Length];
        for (this.i = 0; i < this.transEnemy.Length; this.i++)
        {
            this.transEnemy[this.i] = GameObject.Instantiate(this.prefabEnemy, Vector3.zero, Quaternion.identity) as Transform;
        }
        this.managerEnemy.Initialize(this.transEnemy, sceneBottomY_ForEnemy);

        int iCloudNumOnEachStage = (1 + Mathf.CeilToInt(16f / Const.F_CLOUD_DISTANCE_MIN * Screen.height / Screen.width));
        Transform[] transCloud = new Transform[iCloudNumOnEachStage];
        for (this.i = 0; i < transCloud.Length; this.i++)
        {
            transCloud[this.i] = GameObject.Instantiate(this.prefabCloud, Vector3.zero, Quaternion.identity) as Transform;
        }
        this.managerCloud.Initialize(transCloud, sceneBottomY_ForCloud);

        this.posCoin = this.managerCoin.Initialize(sceneBottomY_ForCoin);
    }

    void Initialize_ForCollision()
    {
        // P2SB
        this.activePlayer = new bool[this.transPlayer.Length];
        this.disabledPlayer = new bool[this.transPlayer.Length];
        this.scoreRecordHeight = new float[this.transPlayer.Length];
        for (this.i = 0; this.i < disabledPlayer.Length; this.i++)
        {
            this.activePlayer[i] = true;
            this.disabledPlayer[this.i] = false;
            this.scoreRecordHeight[i] = 0f;
        }

        // P2C
        this.disabledCoin = new bool[this.posCoin.Length];
        for (this.i = 0; this.i < disabledCoin.Length; this.i++)
        {
            this.disabledCoin[this.i] = true;
        }

        // P2E and P2P
        this.collisionMatrix_P2P = new bool[this.transPlayer.Length, this.transPlayer.Length];
        this.collisionMatrix_P2E = new bool[this.transPlayer.Length, this.transEnemy.Length];
        for (this.i = 0; this.i < this.transPlayer.Length; this.i++)
        {
            for (this.j = 0; this.j < this.transPlayer.Length; this.j++)
            {
                this.collisionMatrix_P2P[this.i, this.j] = false;
            }

            for (this.j = 0; this.j < this.transEnemy.Length; this.j++)
            {
                this.collisionMatrix_P2E[this.i, this.j] = false;
            }
        }
    }

    void Initialize_ForVsMode()
    {
        this.activeScore = false;

        this.managerCoin.OnVsModeStart();

        this.posCoin = new Vector3[0];
    }

    /// <summary>
    /// optimizing 1. transform.position.x -. positions.x or (this.positions.x = ); 2. player.transform.position.x -> positions.x where positions is an Vector3[2]
    /// at the same time, it will cost 60 + 240 = 300 call of get_position() in one second
    /// </summary>
    void GetPos()
    {
        this.camPosY = transCam.position.y;

        for (this.i = 0; this.i < this.transPlayer.Length; this.i++)
        {
            this.posPlayer[i] = this.transPlayer[i].position;
        }
        for (this.i = 0; this.i < this.transEnemy.Length; this.i++)
        {
            this.posEnemy[i] = this.transEnemy[i].position;

            this.offsetEnemy.x = 0.05f * this.transEnemy[i].localScale.x;
            this.posEnemy_ForCollision[i] = this.posEnemy[i] + this.offsetEnemy;
        }

        // posCoin is replaced every frame by the coin manager's current array.
        this.posCoin = this.managerCoin.GetPos();
    }

    /// <summary>
    /// CharacterController may not support onCollision event, so we should detect it manually
    /// </summary>
    private void CollisionDetect()
    {
        // P2E or P2C or P2P
        for (this.i = 0; this.i < this.posPlayer.Length; this.i++)
        {
            if (this.disabledPlayer[i])
            {
                // A dead player is deactivated once it falls 5 units below the bottom border;
                // clearing activePlayer makes this happen only once per player.
                if (this.activePlayer[i] && this.posPlayer[i].y < this.camPosY + bottomBorderOffset_Player - 5f)
                {
                    OnCollision_P2SB_Inactive();
                }
                continue;
            }

            // P2G
            if (posPlayer[i].y < this.collisionHeight_P2G)
            {
                // Until the first stage shift, the ground sits at y -0.2.
                OnCollision_P2G();
            }

            // P2SB
            if (posPlayer[i].y < this.camPosY + bottomBorderOffset_Player)
            {
                // A live player below the bottom border dies, and its other checks are skipped for
                // this frame.
                OnCollision_P2SB();
                continue;
            }

            // P2P
            for (this.j = 0; this.j < this.posPlayer.Length; this.j++)
            {
                // Self and dead players are skipped.
                if (i == j || this.disabledPlayer[j])
                {
                    continue;
                }

                this.magniX = this.posPlayer[i].x - this.posPlayer[j].x;
                this.magniY = this.posPlayer[i].y - this.posPlayer[j].y;
                if (this.magniX * this.magniX + this.magniY * this.magniY < this.collisionSqrDistance_P2P)
                {
                    if (this.collisionMatrix_P2P[this.i, this.j])
                    {
                        OnCollisionStay_P2P();
                    }
                    else
                    {
                        OnCollisionEnter_P2P();
                    }
                    // Entries are directional, so each pair is handled from both sides, and each
                    // side moves only player i.
                    this.collisionMatrix_P2P[this.i, this.j] = true;
                }
                else
                {
                    this.collisionMatrix_P2P[this.i, this.j] = false;
                }
            }

            /// P2E
            for (this.j = 0; this.j < this.posEnemy.Length; this.j++)						// O(n^2)
            {
                this.magniX = posPlayer[i].x - posEnemy_ForCollision[j].x;
                this.magniY = posPlayer[i].y - posEnemy_ForCollision[j].y;
                if (this.magniX * this.magniX + this.magniY * this.magniY < this.collisionSqrDistance_P2E)
                {
                    // A player killed by an earlier enemy in this loop is already disabled, so
                    // later overlapping enemies do not fire again.
                    if (this.collisionMatrix_P2E[i, j] || this.disabledPlayer[i])
                    {
                    }
                    else
                    {
                        OnCollisionEnter_P2E();
                    }
                    this.collisionMatrix_P2E[i, j] = true;
                }
                else
                {
                    this.collisionMatrix_P2E[i, j] = false;
                }
            }
            // A player killed by an enemy this frame collects no coins and scores no points.
            if (this.disabledPlayer[i])
            {
                continue;
            }

            // P2C
            for (this.j = 0; this.j < this.posCoin.Length; this.j++)
            {
                if (this.disabledCoin[j])
                {
                    continue;
                }

                this.magniX = posPlayer[i].x - posCoin[j].x;
                this.magniY = posPlayer[i].y - posCoin[j].y;

                if (this.magniX * this.magniX + this.magniY * this.magniY < collisionSqrDistance_P2C)
                {
                    OnCollision_P2C();
                }
            }

            if (this.activeScore)
            {
                for (this.j = 0; this.j < this.posEnemy.Length; this.j++)						// O(n^2)
                {
                    // Example: with an enemy at 10, a record of 0 and the player at 12, the player
                    // scores and the record becomes 12. On the next frame that enemy is no longer
                    // above 12, so it cannot score again.
                    if (this.posEnemy[j].y > this.scoreRecordHeight[i] && this.posPlayer[i].y > this.posEnemy[j].y)
                    {
                        this.scoreRecordHeight[i] = this.posPlayer[i].y;
                        this.managerGUI.AddScore();
                    }
                }
            }
        }
    }

    /// <summary>
    /// P2P is more complex than P2E
    /// because after P2P collision ocured, players will get into another collision zone
    /// for example, two players are "on each other", remove the upper player will still cause collision between them
    /// </summary>
    void OnCollisionEnter_P2P()
    {
        this.horizontalDistance = this.posPlayer[j].x - this.posPlayer[i].x;
        this.verticalDistance = this.posPlayer[j].y - this.posPlayer[i].y;

        // A negative value means player j is below i, so i bounces to 5 plus j's vertical speed,
        // and feathers appear at j.
        if (this.verticalDistance < 0)
        {
            Sound_Helper.Instance.MakeSound_hit();
            Anim_Effect_Helper.Instance.MakeEffect_feather(ref this.posPlayer[j]);
            this.managerPlayer.player[i].vector3_Velocity.y = 5f + this.managerPlayer.player[j].vector3_Velocity.y;
        }

        // A vertical gap within ±0.6 counts as side by side, so player i's direction is set from
        // the horizontal gap.
        if (this.verticalDistance < 0.6f && this.verticalDistance > -0.6f)
        {
            this.managerPlayer.player[i].SetDirection_WhenCollideWithPlayer(this.horizontalDistance);
        }
    }

    void OnCollisionStay_P2P()
    {
        this.horizontalDistance = this.posPlayer[j].x - this.posPlayer[i].x;
        this.verticalDistance = this.posPlayer[j].y - this.posPlayer[i].y;

        // While still overlapping, j more than 0.6 above changes nothing, j more than 0.6 below
        // keeps pushing i up, and anything between is a side contact.
        if (this.verticalDistance > 0.6f)
        {
            // nothing
        }
        else if (this.verticalDistance < -0.6f)
        {
            this.managerPlayer.player[i].vector3_Velocity.y = 5f + this.managerPlayer.player[j].vector3_Velocity.y;
        }
        else
        {
            this.managerPlayer.player[i].SetDirection_WhenCollideWithPlayer(this.horizontalDistance);
        }
    }

    /// <summary>
    /// P2E
    /// collide top. use posEnemy[target_i] - posPlayer[i] to get the vertical height between players and player
    /// </summary>
    void OnCollisionEnter_P2E()
    {
        // A stomp counts only when the player is more than 1 unit above the enemy's cached
        // position; any other contact kills the player.
        if (this.posPlayer[i].y > this.posEnemy[j].y + 1f)
        {
            Sound_Helper.Instance.MakeSound_hit();
            Anim_Effect_Helper.Instance.MakeEffect_feather(ref this.posEnemy[j]);
            this.managerPlayer.player[i].OnCollision_P2E_Bounce();

            // The power bar is restored only when a GUI_Manager instance exists.
            if (GUI_Manager.Instance != null)
            {
                GUI_Manager.Instance.powerBar.Restore();
            }

            this.managerEnemy.enemy[j].OnStomped();
        }
        else
        {
            // The player is disabled first, so later checks in this frame skip it.
            this.disabledPlayer[i] = true;

            this.managerPlayer.player[i].OnCollision_P2E_Die();
            Sound_Helper.Instance.MakeSound_die();

            this.managerPlayer.OnPlayerDie();
        }
    }

    /// <summary>
    /// P2C
    /// </summary>
    void OnCollision_P2C()
    {
        Sound_Helper.Instance.MakeSound_coin_collect();
        // j is the index of the touched coin in posCoin.
        this.managerCoin.OnCollision_P2C(this.j);

        this.managerGUI.AddCoin();
    }

    void OnCollision_P2G()
    {
        this.managerPlayer.player[i].OnCollision_P2G(ref posPlayer[i]);
    }

    void OnCollision_P2SB()
    {
        this.disabledPlayer[i] = true;
        this.managerPlayer.player[i].OnCollision_P2SB_Die();
        Sound_Helper.Instance.MakeSound_die();

        this.managerPlayer.OnPlayerDie();
    }

    void OnCollision_P2SB_Inactive()
    {
        // Clearing activePlayer stops this from running again for the same player.
        this.activePlayer[i] = false;
        this.managerPlayer.player[i].OnCollision_P2SB_SetActiveFalse();
    }
}
