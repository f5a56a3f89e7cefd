/*
 * Loads every asset the game needs and sets up its starting state, in the one LoadContent call the
 * XNA framework makes. The method first creates the sprite batch and screen shake, then loads
 * effects, the skybox and the water geometry, which it builds from generated vertices and indices.
 * It goes on to load videos, sounds, the post-processing effect, textures, menu, level, enemy,
 * bullet and tower models, and songs. Every asset is stored in a field of the partial Game1 class,
 * so other parts of the class can use it once this method returns. Last, it creates the video
 * player, waves and player, calls InitializeGraphics, sets level to 1 and GameState to "Logo".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Defense
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region load-in of all content and initializing vaiables
        /// <summary>
        /// The framework calls this once the GraphicsDevice exists, so the SpriteBatch and the
        /// PostProcessor below can be created here. Each Content.Load resolves its asset name
        /// relative to the content root directory and throws a ContentLoadException if the asset is
        /// missing, so a single renamed or absent asset stops the whole load.
        /// </summary>
        protected override void LoadContent()
        {
            // create spritebatch
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // instanciate screenshake
            screenShake = new ScreenShake();

            // load in effect files
            water = Content.Load<Effect>("Textures\\oceanwater");
            // The three effects are loaded one after another from the Textures folder and kept in
            // separate fields. Loading them here does not decide which one is drawn.
            lava = Content.Load<Effect>("Textures\\lava");
            sludge = Content.Load<Effect>("Textures\\sludge");

            // load skybox resources
            waterBumps = Content.Load<Texture2D>("Textures\\waterbumps");
            // The skybox is a model paired with a cube texture, which gives one face per side, so
            // the model and texture assets have to stay compatible.
            skyboxModel = Content.Load<Model>("Textures\\skybox");
            skyboxTexture = Content.Load<TextureCube>("Textures\\skybox02");

            // create vertices ad indices
            VertexPositionTexture[] vertices = CreateWaterVertices();
            // The index array must refer only to positions in the vertex array built just above.
            // CreateBuffers takes both together, so both must be built before that call.
            int[] indices = CreateWaterIndices();

            // create buffers
            CreateBuffers(vertices, indices);

            // videos
            titleSequence = Content.Load<Video>("Video\\TitleSequence");
            // Only the Video assets are loaded here. The VideoPlayer that plays them is created
            // near the end of the method.
            titleLogo = Content.Load<Video>("Video\\TitleLogo");
            outro = Content.Load<Video>("Video\\Outro");

            // load in sounds
            FXswitch = Content.Load<SoundEffect>("Sound\\SwitchOn");
            // FXswitch is loaded here and again with the other effects below. ContentManager
            // caches assets by name, so the second load returns the same cached instance.
            FXwhoosh = Content.Load<SoundEffect>("Sound\\EpicWhoosh");

            // load in post processor
            Effect f = Content.Load<Effect>("postprocessing");
            // The post-processing effect sits at the content root rather than in a subfolder.
            // PostProcessor receives the device and this effect together, so it can only be built
            // after the device exists.
            postProcessor = new PostProcessor(GraphicsDevice, f);

            // load textures
            TEXbackground = Content.Load<Texture2D>("Textures\\Background");
            // Background, logo, arrow, noise, black strip and menu window are the two-dimensional
            // textures loaded before the menu models.
            TEXlogo = Content.Load<Texture2D>("Textures\\Logo");
            TEXarrow = Content.Load<Texture2D>("Textures\\Arrow");
            TEXnoise = Content.Load<Texture2D>("Textures\\Noise");
            TEXblackStrip = Content.Load<Texture2D>("Textures\\BlackStrip");
            TEXmenuWindow = Content.Load<Texture2D>("Textures\\MenuWindow");

            // load menu models
            MODselectR = Content.Load<Model>("Models\\Menu\\LevelSelectRed"); ;
            // Each menu entry (level select, controls, quit) is loaded as a pair of models, one
            // red and one yellow, held in separate R and Y fields.
            MODselectY = Content.Load<Model>("Models\\Menu\\LevelSelectYellow"); ;
            MODcontrolR = Content.Load<Model>("Models\\Menu\\ControlsRed"); ;
            MODcontrolY = Content.Load<Model>("Models\\Menu\\ControlsYellow"); ;
            MODexitR = Content.Load<Model>("Models\\Menu\\QuitGameRed"); ;
            MODexitY = Content.Load<Model>("Models\\Menu\\QuitGameYellow"); ;

            // load music
            SONGmenu = Content.Load<Song>("Music\\MainMenu");

            // load voiceovers
            SPEECHlevel1 = Content.Load<SoundEffect>("Speech\\Level1VOX");
            // Eight voiceover clips are loaded, numbered level 1 to level 8, while nine level
            // models and nine level textures are loaded further down.
            SPEECHlevel2 = Content.Load<SoundEffect>("Speech\\Level2VOX");
            SPEECHlevel3 = Content.Load<SoundEffect>("Speech\\Level3VOX");
            SPEECHlevel4 = Content.Load<SoundEffect>("Speech\\Level4VOX");
            SPEECHlevel5 = Content.Load<SoundEffect>("Speech\\Level5VOX");
            SPEECHlevel6 = Content.Load<SoundEffect>("Speech\\Level6VOX");
            SPEECHlevel7 = Content.Load<SoundEffect>("Speech\\Level7VOX");
            SPEECHlevel8 = Content.Load<SoundEffect>("Speech\\Level8VOX");

            // load in sound fx       
            FXpowerUp = Content.Load<SoundEffect>("Sound\\PowerUp");
            // Sound effects are stored as SoundEffect objects. Each one can be played many times
            // and can overlap, unlike the Song fields, which go through the media player.
            FXmachineGun = Content.Load<SoundEffect>("Sound\\Cannon");
            FXlaser = Content.Load<SoundEffect>("Sound\\Phaser");
            FXphaser = Content.Load<SoundEffect>("Sound\\Laser");
            FXexplosion = Content.Load<SoundEffect>("Sound\\Explosion");
            FXswitch = Content.Load<SoundEffect>("Sound\\SwitchOn");
            FXshotgun = Content.Load<SoundEffect>("Sound\\Shotgun");
            FXredAlert = Content.Load<SoundEffect>("Sound\\RedAlert");
            FXthumper = Content.Load<SoundEffect>("Sound\\Thumper");
            FXmissile = Content.Load<SoundEffect>("Sound\\Missile");

            // load in fonts
            spriteFont1 = Content.Load<SpriteFont>("Text\\SpriteFont1");
            // Three sprite fonts are loaded into numbered fields. Nothing here ties a font to a
            // particular screen.
            spriteFont2 = Content.Load<SpriteFont>("Text\\SpriteFont2");
            spriteFont3 = Content.Load<SpriteFont>("Text\\SpriteFont3");

            // load in particle models
            MODexplode = Content.Load<Model>("Models\\Particles\\ExpParticle");
            // These particle models are separate meshes: explosion fragments, wheels, an axle and
            // a strip. They are loaded under the Particles folder, apart from the enemy models.
            MODwheel = Content.Load<Model>("Models\\Particles\\Wheel");
            MODaxle = Content.Load<Model>("Models\\Particles\\Axle");
            MODmonoStrip = Content.Load<Model>("Models\\Particles\\MonoStrip");

            // load in level models
            level1 = Content.Load<Model>("Models\\Levels\\level1");
            // Nine level models, level1 to level9, are loaded. They match the nine TEXlevel
            // textures loaded further down, one per level number.
            level2 = Content.Load<Model>("Models\\Levels\\level2");
            level3 = Content.Load<Model>("Models\\Levels\\level3");
            level4 = Content.Load<Model>("Models\\Levels\\level4");
            level5 = Content.Load<Model>("Models\\Levels\\level5");
            level6 = Content.Load<Model>("Models\\Levels\\level6");
            level7 = Content.Load<Model>("Models\\Levels\\level7");
            level8 = Content.Load<Model>("Models\\Levels\\level8");
            level9 = Content.Load<Model>("Models\\Levels\\level9");

            // load in enemy models
            buggyBody = Content.Load<Model>("Models\\Enemies\\BuggyBody");
            // The buggy and the monocycle are each split into a body model and a wheel model, so
            // the wheel is a mesh of its own. The fighter, hovercraft and two ship models are each
            // a single mesh.
            buggyWheelB = Content.Load<Model>("Models\\Enemies\\BuggyWheelsBack");
            monoBody = Content.Load<Model>("Models\\Enemies\\MonocycleBody");
            monoWheel = Content.Load<Model>("Models\\Enemies\\MonocycleWheel");
            fighter = Content.Load<Model>("Models\\Enemies\\Fighter");
            MODhovercraft = Content.Load<Model>("Models\\Enemies\\Hovercraft");
            enemy1 = Content.Load<Model>("Models\\Enemies\\Ship1");
            enemy2 = Content.Load<Model>("Models\\Enemies\\Ship2");
            // Projectile models come from the Bullets folder and are stored in fields whose names
            // do not always match the asset name, so search by asset path when replacing one.
            MODlaser = Content.Load<Model>("Models\\Bullets\\Bullet");
            MODbullet = Content.Load<Model>("Models\\Bullets\\CannonShell");
            MODfletchetShrapnel = Content.Load<Model>("Models\\Bullets\\FletchetShrapnel");
            MODrocket = Content.Load<Model>("Models\\Bullets\\Missile");

            // load in textures
            TEXcursor1 = Content.Load<Texture2D>("Textures\\Cursor1");
            // The cursor, HUD, complete/failed, border and curtain textures are loaded ahead of
            // the tower selection icons.
            TEXhud = Content.Load<Texture2D>("Textures\\HUD");
            TEXcomplete = Content.Load<Texture2D>("Textures\\Complete");
            TEXfailed = Content.Load<Texture2D>("Textures\\Failed");
            TEXborder = Content.Load<Texture2D>("Textures\\LevelBorder");
            TEXcurtain = Content.Load<Texture2D>("Textures\\Curtain");
            // Most tower selection icons come in three variants, G, Y and R, with the letter as an
            // asset-name suffix. The thumper icon is the exception, with a single texture.
            TEXselectCannonG = Content.Load<Texture2D>("Textures\\CannonG");
            TEXselectCannonY = Content.Load<Texture2D>("Textures\\CannonY");
            TEXselectCannonR = Content.Load<Texture2D>("Textures\\CannonR");
            TEXselectGunG = Content.Load<Texture2D>("Textures\\GunG");
            TEXselectGunY = Content.Load<Texture2D>("Textures\\GunY");
            TEXselectGunR = Content.Load<Texture2D>("Textures\\GunR");
            TEXselectStasisG = Content.Load<Texture2D>("Textures\\StasisG");
            TEXselectStasisY = Content.Load<Texture2D>("Textures\\StasisY");
            TEXselectStasisR = Content.Load<Texture2D>("Textures\\StasisR");
            TEXselectThumper = Content.Load<Texture2D>("Textures\\Thumper");
            TEXselectLaserG = Content.Load<Texture2D>("Textures\\LaserG");
            TEXselectLaserY = Content.Load<Texture2D>("Textures\\LaserY");
            TEXselectLaserR = Content.Load<Texture2D>("Textures\\LaserR");
            TEXselectAAG = Content.Load<Texture2D>("Textures\\AAG");
            TEXselectAAY = Content.Load<Texture2D>("Textures\\AAY");
            TEXselectAAR = Content.Load<Texture2D>("Textures\\AAR");
            TEXselectPhotonG = Content.Load<Texture2D>("Textures\\PhotonG");
            TEXselectPhotonY = Content.Load<Texture2D>("Textures\\PhotonY");
            TEXselectPhotonR = Content.Load<Texture2D>("Textures\\PhotonR");
            // The level textures use asset names that contain a space, such as "Level 1". Renaming
            // the files requires changing these strings exactly.
            TEXlevel1 = Content.Load<Texture2D>("Textures\\Level 1");
            TEXlevel2 = Content.Load<Texture2D>("Textures\\Level 2");
            TEXlevel3 = Content.Load<Texture2D>("Textures\\Level 3");
            TEXlevel4 = Content.Load<Texture2D>("Textures\\Level 4");
            TEXlevel5 = Content.Load<Texture2D>("Textures\\Level 5");
            TEXlevel6 = Content.Load<Texture2D>("Textures\\Level 6");
            TEXlevel7 = Content.Load<Texture2D>("Textures\\Level 7");
            TEXlevel8 = Content.Load<Texture2D>("Textures\\Level 8");
            TEXlevel9 = Content.Load<Texture2D>("Textures\\Level 9");
            // The health bar frame and the health fill are loaded as two separate textures.
            TEXbar = Content.Load<Texture2D>("Textures\\HealthBar");
            TEXhealth = Content.Load<Texture2D>("Textures\\Health");
            // The controls picture and the A and B button icons are the last textures loaded.
            TEXcontroller = Content.Load<Texture2D>("Textures\\Controls");
            TEXbuttonA = Content.Load<Texture2D>("Textures\\ButtonA");
            TEXbuttonB = Content.Load<Texture2D>("Textures\\ButtonB");

            // Tower Models

            towerGunBaseG = Content.Load<Model>("Models\\Towers\\GunBaseGreen");
            // Each tower is loaded as a separate base model and top model, which lets the two be
            // handled independently. Gun, cannon, laser, stasis, photon and AA towers each have
            // green, yellow and red versions.
            towerGunCannonG = Content.Load<Model>("Models\\Towers\\GunTopGreen");

            towerGunBaseY = Content.Load<Model>("Models\\Towers\\GunBaseYellow");
            towerGunCannonY = Content.Load<Model>("Models\\Towers\\GunTopYellow");

            towerGunBaseR = Content.Load<Model>("Models\\Towers\\GunBaseRed");
            towerGunCannonR = Content.Load<Model>("Models\\Towers\\GunTopRed");

            towerCannonBaseG = Content.Load<Model>("Models\\Towers\\CannonBaseGreen");
            towerCannonBaseY = Content.Load<Model>("Models\\Towers\\CannonBaseYellow");
            towerCannonBaseR = Content.Load<Model>("Models\\Towers\\CannonBaseRed");
            towerCannonTopG = Content.Load<Model>("Models\\Towers\\CannonTopGreen");
            towerCannonTopY = Content.Load<Model>("Models\\Towers\\CannonTopYellow");
            towerCannonTopR = Content.Load<Model>("Models\\Towers\\CannonTopRed");

            towerLaserBaseG = Content.Load<Model>("Models\\Towers\\LaserBaseGreen");
            towerLaserBaseY = Content.Load<Model>("Models\\Towers\\LaserBaseYellow");
            towerLaserBaseR = Content.Load<Model>("Models\\Towers\\LaserBaseRed");

            towerLaserTopG = Content.Load<Model>("Models\\Towers\\LaserTopGreen");
            towerLaserTopY = Content.Load<Model>("Models\\Towers\\LaserTopYellow");
            towerLaserTopR = Content.Load<Model>("Models\\Towers\\LaserTopRed");

            towerStasisBaseG = Content.Load<Model>("Models\\Towers\\StasisBaseGreen");
            towerStasisBaseY = Content.Load<Model>("Models\\Towers\\StasisBaseYellow");
            towerStasisBaseR = Content.Load<Model>("Models\\Towers\\StasisBaseRed");
            towerStasisTopG = Content.Load<Model>("Models\\Towers\\StasisTopGreen");
            towerStasisTopY = Content.Load<Model>("Models\\Towers\\StasisTopYellow");
            towerStasisTopR = Content.Load<Model>("Models\\Towers\\StasisTopRed");

            // The thumper is the only tower with just one base and top pair, matching its single
            // selection icon.
            towerThumperBase = Content.Load<Model>("Models\\Towers\\ThumperBase");
            towerThumperTop = Content.Load<Model>("Models\\Towers\\ThumperHead");

            // Photon and AA tower assets use a single-letter colour suffix (G, Y, R), while the
            // gun, cannon, laser and stasis assets spell out the colour.
            towerPhotonBaseG = Content.Load<Model>("Models\\Towers\\PhotonBaseG");
            towerPhotonBaseY = Content.Load<Model>("Models\\Towers\\PhotonBaseY");
            towerPhotonBaseR = Content.Load<Model>("Models\\Towers\\PhotonBaseR");
            towerPhotonTopG = Content.Load<Model>("Models\\Towers\\PhotonTopG");
            towerPhotonTopY = Content.Load<Model>("Models\\Towers\\PhotonTopY");
            towerPhotonTopR = Content.Load<Model>("Models\\Towers\\PhotonTopR");

            towerAABaseG = Content.Load<Model>("Models\\Towers\\AABaseG");
            towerAABaseY = Content.Load<Model>("Models\\Towers\\AABaseY");
            towerAABaseR = Content.Load<Model>("Models\\Towers\\AABaseR");
            // The AA top fields use a lowercase "top" in their names (towerAAtopG and so on),
            // unlike the other tower fields.
            towerAAtopG = Content.Load<Model>("Models\\Towers\\AATopG");
            towerAAtopY = Content.Load<Model>("Models\\Towers\\AATopY");
            towerAAtopR = Content.Load<Model>("Models\\Towers\\AATopR");

            // These four songs join SONGmenu, which was loaded earlier. Song assets are streamed
            // by the MediaPlayer rather than held in memory like the sound effects.
            SONGdesolation = Content.Load<Song>("Music\\Desolation");
            SONGlose = Content.Load<Song>("Music\\LoseGame");
            SONGwin = Content.Load<Song>("Music\\WinGame");
            SONGprepare = Content.Load<Song>("Music\\Prepare");

            // instantiate new instance of class
            videoPlayer = new VideoPlayer();
            // These objects are created with no arguments after all assets have loaded, so no
            // content is handed to them here.
            waves = new Waves();
            // After the player is created, InitializeGraphics runs with every asset and buffer
            // already in place. The method then sets level to 1 and GameState to "Logo", so the
            // game begins in the "Logo" state.
            player = new Player();

            // time for the real grunt work. Initialize the graphics cards values
            InitializeGraphics();

            // set level
            level = 1;

            // game state
            GameState = "Logo";            
        }
        #endregion

        #region unloading
        /// <summary>
        /// The body is empty, so nothing is released here. Assets loaded through Content remain
        /// owned by the ContentManager that loaded them.
        /// </summary>
        protected override void UnloadContent()
        {

        }
        #endregion

    }
}
