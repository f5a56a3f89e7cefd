using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNAGameCamera;

namespace Defense {
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        GamePadState lastPadState;

        Random randomizer = new Random();

        private FPSCamera fpsCam;
        BloomComponent bloom;

        /// <summary>
        /// Fields are grouped by use: menu and intro state first, then content handles loaded in
        /// LoadContent, then gameplay state.
        /// </summary>
        bool startSelect = false;
        Color startColor = Color.White;
        Color logoColor = Color.White;
        int logoDirection = 1;

        Texture2D TEXcontroller;
        Texture2D TEXmenuWindow;
        Texture2D TEXblackStrip;
        Texture2D TEXnoise;

        List<Noise> myNoiseList = new List<Noise>();
        List<Noise> myNoiseDeleteList = new List<Noise>();
        Noise noise;

        float windowSize;

        SoundEffect FXwhoosh;

        Song SONGmenu;

        Model MODstartR;
        Model MODselectR;
        Model MODselectY;
        Model MODexitR;
        Model MODexitY;
        Model MODtutorialR;
        Model MODtutorialY;
        Model MODcontrolR;
        Model MODcontrolY;

        Texture2D TEXbackground;
        Texture2D TEXlogo;
        Texture2D TEXarrow;

        PostProcessor postProcessor;

        /// <summary>
        /// menu picks which menu is shown and menuItem which entry in it is highlighted; both count
        /// from 1.
        /// </summary>
        int menuItem = 1;
        int menu = 1;

        PlayerIndex ControllingPlayer;

        SoundEffect SPEECHlevel1;
        SoundEffect SPEECHlevel2;
        SoundEffect SPEECHlevel3;
        SoundEffect SPEECHlevel4;
        SoundEffect SPEECHlevel5;
        SoundEffect SPEECHlevel6;
        SoundEffect SPEECHlevel7;
        SoundEffect SPEECHlevel8;

        SoundEffectInstance SPEECHlevel;

        Vector3 camPosition;

        VideoPlayer videoPlayer;
        Video titleSequence;
        Video titleLogo;

        Video outro;

        float blurRadius = 2;
        float volumeCalculated;
        float panCalculated;

        int cameraMode = 1;

        Effect water;
        Effect lava;
        Effect sludge;

        VertexBuffer waterVertexBuffer;
        IndexBuffer waterIndexBuffer;
        VertexDeclaration myVertexDeclaration;
        Texture waterBumps;

        Model skyboxModel;
        TextureCube skyboxTexture;

        SpriteFont spriteFont1;
        SpriteFont spriteFont2;
        SpriteFont spriteFont3;

        Song SONGdesolation;
        Song SONGlose;
        Song SONGwin;
        Song SONGprepare;

        SoundEffect FXpowerUp;
        SoundEffect FXmachineGun;
        SoundEffect FXlaser;
        SoundEffect FXphaser;
        SoundEffect FXexplosion;
        SoundEffect FXswitch;
        SoundEffect FXshotgun;
        SoundEffect FXredAlert;
        SoundEffect FXthumper;
        SoundEffect FXmissile;

        Model level1;
        Model level2;
        Model level3;
        Model level4;
        Model level5;
        Model level6;
        Model level7;
        Model level8;
        Model level9;
        Model level10;

        Model towerGunBaseG;
        Model towerGunBaseY;
        Model towerGunBaseR;
        Model towerGunCannonG;
        Model towerGunCannonY;
        Model towerGunCannonR;
        Model towerCannonBaseG;
        Model towerCannonBaseY;
        Model towerCannonBaseR;
        Model towerCannonTopG;
        Model towerCannonTopR;
        Model towerCannonTopY;
        Model towerLaserBaseG;
        Model towerLaserBaseY;
        Model towerLaserBaseR;
        Model towerLaserTopG;
        Model towerLaserTopY;
        Model towerLaserTopR;
        Model towerThumperBase;
        Model towerThumperTop;
        Model towerPhotonBaseG;
        Model towerPhotonBaseY;
        Model towerPhotonBaseR;
        Model towerPhotonTopG;
        Model towerPhotonTopY;
        Model towerPhotonTopR;
        Model towerAABaseG;
        Model towerAABaseY;
        Model towerAABaseR;
        Model towerAAtopG;
        Model towerAAtopY;
        Model towerAAtopR;
        Model towerStasisBaseG;
        Model towerStasisBaseY;
        Model towerStasisBaseR;
        Model towerStasisTopG;
        Model towerStasisTopY;
        Model towerStasisTopR;

        Model buggyBody;
        Model buggyWheelB;
        Model monoBody;
        Model monoWheel;
        Model fighter;
        Model MODhovercraft;
        Model enemy1;
        Model enemy2;

        Model MODlaser;
        Model MODfletchetShrapnel;
        Model MODbullet;
        Model MODrocket;

        Model MODexplode;
        Model MODaxle;
        Model MODwheel;
        Model MODmonoStrip;

        Texture2D TEXcomplete;
        Texture2D TEXfailed;

        Texture2D TEXlevel1;
        Texture2D TEXlevel2;
        Texture2D TEXlevel3;
        Texture2D TEXlevel4;
        Texture2D TEXlevel5;
        Texture2D TEXlevel6;
        Texture2D TEXlevel7;
        Texture2D TEXlevel8;
        Texture2D TEXlevel9;

        int endGameTimer = 0;
        /// <summary>
        /// Timers below are counted in update ticks, not seconds, so their lengths depend on the
        /// update rate.
        /// </summary>
        int endGameDuration = 3200;

        int startTimer = 0;
        int startDuration = 25;

        int logoTimer = 0;
        int logoDuration = 750;

        int titleTimer = 0;
        int titleDuration = 2900;

        float exit1RotY = 0f;
        float exit2RotY = 0f;
        float exit3RotY = 0f;

        float exitScale = 4f;

        bool message = false;
        float messageScale = 0.6f;
        /// <summary>
        /// Starts with zero alpha, so the message is invisible until its alpha is raised.
        /// </summary>
        Color messageColor = new Color(255, 255, 255, 0);

        Texture2D TEXcurtain;
        /// <summary>
        /// Black with zero alpha, so the curtain is fully transparent until faded in.
        /// </summary>
        Color curtainColor = new Color(0, 0, 0, 0);

        int screenWidth = 1280;                                         // screen dimensions
        int screenHeight = 720;

        Texture2D TEXhud;                                               // texture for hud

        Texture2D TEXselectCannonG;                                     // texture for tower select boxes
        Texture2D TEXselectCannonY;
        Texture2D TEXselectCannonR;

        Texture2D TEXselectGunG;
        Texture2D TEXselectGunY;
        Texture2D TEXselectGunR;

        Texture2D TEXselectThumper;

        Texture2D TEXselectStasisG;
        Texture2D TEXselectStasisY;
        Texture2D TEXselectStasisR;

        Texture2D TEXselectLaserG;
        Texture2D TEXselectLaserY;
        Texture2D TEXselectLaserR;

        Texture2D TEXselectAAG;
        Texture2D TEXselectAAY;
        Texture2D TEXselectAAR;

        Texture2D TEXselectPhotonG;
        Texture2D TEXselectPhotonY;
        Texture2D TEXselectPhotonR;

        Texture2D TEXcursor1;                                           // texture used for aiming reticule
        Texture2D TEXbar;                                               // texture for health bar and border
        Texture2D TEXhealth;
        Texture2D TEXborder;
        Texture2D TEXbuttonA;
        Texture2D TEXbuttonB;

        int spawnedModels = 0;                                          // keep track of number of enemies to spawn for each level
        Color cursorColor = Color.White;

        Vector3 cursorPos;                                              // position of the targeting reticule

        List<EnemyUnit> myEnemyUnitList = new List<EnemyUnit>();        // list of enemies on the track
        /// <summary>
        /// Units are queued here and removed after the update loop, because removing from
        /// myEnemyUnitList while iterating it would throw.
        /// </summary>
        List<EnemyUnit> myEnemyUnitDeleteList = new List<EnemyUnit>();  // list of enemy units that need to be removed

        EnemyUnit enemyUnit;

        List<Tower> myTowerList = new List<Tower>();                    // list of towers in the game
        /// <summary>
        /// Towers are queued here and removed after the update loop, for the same reason as the
        /// enemy delete list.
        /// </summary>
        List<Tower> myTowerDeleteList = new List<Tower>();              // list of towers that need to be removed

        Tower tower;

        List<Bullet> myBulletList = new List<Bullet>();                 // list of bullets in the game
        /// <summary>
        /// Bullets are queued here and removed after the update loop, for the same reason as the
        /// enemy delete list.
        /// </summary>
        List<Bullet> myBulletDeleteList = new List<Bullet>();           // list of bullets that need to be removed

        Bullet bullet;

        List<Explode> myExplodeList = new List<Explode>();              // list of explosions in the game
        /// <summary>
        /// Explosions are queued here and removed after the update loop, for the same reason as the
        /// enemy delete list.
        /// </summary>
        List<Explode> myExplodeDeleteList = new List<Explode>();        // list of explosions that need to be removed

        Explode explode;

        ScreenShake screenShake;                                        // shake the screen when there's an explosion

        Player player;                                                  // the player - keeps track of cash, health, and building selection 

        Waves waves;                                                    // list of enemies for each level
        Waypoint waypoint1;                                             // track waypoints
        Waypoint waypoint2;
        Waypoint waypoint3;
        Waypoint waypoint4;
        Waypoint waypoint5;
        Waypoint waypoint6;
        Waypoint waypoint7;
        Waypoint waypoint8;

        /// <summary>
        /// Number of waypoints in use on the current track; at most eight, since only waypoint1 to
        /// waypoint8 exist.
        /// </summary>
        int maxWaypoints = 4;

        bool gamePaused = false;

        /// <summary>
        /// Noise level above which the music is affected; compared against the calculated noise
        /// volume.
        /// </summary>
        float volumeThreshold = 500;                                    // threshold for noise to control the music
        int level;                                                      // level number that is being played

        string GameState;
        int BackgroundType = 1;

        /// <summary>
        /// The water grid is 128 by 192 vertices, which sets the size of the water vertex and index
        /// buffers.
        /// </summary>
        int waterWidth = 128;                                           // width of the water grid
        int waterHeight = 192;

        float menuPosition;                                             // 3D position for the menu variables
        float menuScale = 1;                                            // size of the menu items

        Color menuColor1 = new Color(255, 255, 255, 255);               // color of the menu item (so colors can change independantly)
        Color menuColor2 = new Color(255, 255, 255, 255);
        Color menuColor3 = new Color(255, 255, 255, 255);
        Color menuColor4 = new Color(255, 255, 255, 255);
        Color menuColor5 = new Color(255, 255, 255, 255);
        Color menuColor6 = new Color(255, 255, 255, 255);
        Color menuColor7 = new Color(255, 255, 255, 255);
        Color menuColor8 = new Color(255, 255, 255, 255);
        Color menuColor9 = new Color(255, 255, 255, 255);

        /// <summary>
        /// Creates the graphics device manager and content root only; the device is not ready until
        /// Initialize, so nothing here may touch GraphicsDevice.
        /// </summary>
        public Game1() {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Gamer services must be registered as a component before the first Update, or
            // GamerServices calls such as guide or profile access throw.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize() {
            // Back buffer size matches screenWidth and screenHeight (1280 by 720); the HUD and
            // menus are laid out against these values, so change both together.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.IsFullScreen = true;
            // Applies the size and full-screen settings now, so the Viewport read by the camera
            // below already reports 1280 by 720.
            graphics.ApplyChanges();

            // The camera takes the viewport after ApplyChanges; building it earlier would give it
            // the default viewport and a wrong aspect ratio.
            fpsCam = new FPSCamera(GraphicsDevice.Viewport);

            // Shader model 2.0 is the lowest pixel shader profile accepted for the water, lava,
            // sludge and bloom effects.
            graphics.MinimumPixelShaderProfile = Microsoft.Xna.Framework.Graphics.ShaderProfile.PS_2_0;

            // Bloom is added as a component, so it draws after the game's Draw each frame whenever
            // Visible is true.
            bloom = new BloomComponent(this);
            Components.Add(bloom);
            // Preset index 5 must exist in BloomSettings.PresetSettings or this line throws at
            // startup.
            bloom.Settings = BloomSettings.PresetSettings[5];
            // Bloom starts hidden so menus and videos show without it until gameplay turns it on.
            bloom.Visible = false;
            bloom.ShowBuffer = BloomComponent.IntermediateBuffer.FinalResult;

            // Must stay last: base.Initialize initialises the added components, including bloom
            // and gamer services, and then calls LoadContent.
            base.Initialize();
        }
    }
}
