/*
 * Plain data holding the player's state, with no methods. It covers score and health, credits, the
 * selected tower, win and lose flags, vibration values, a cost for each tower type and level, a
 * clock split into three counters, totals, and one speech flag per level. All of these are public
 * fields with starting values, so any code holding the instance can read or change them directly.
 */
namespace Defense 

{ 
    public class Player 
    { 
        public int score = 0; 
        public int health = 100;
    
        public int enemiesSpawned = 0;
        public string missionStatus;

        /// <summary>
        /// Starts at 50000, so the cheapest listed tower (200) can be bought 250 times before
        /// anything is spent elsewhere.
        /// </summary>
        public int credits = 50000;
        public int debit = 0;

        public int currentTower = 1;
        public float availableTowers = 7;

        public float highestUpgrade = 3;

        public Microsoft.Xna.Framework.Graphics.Color selectColor = Microsoft.Xna.Framework.Graphics.Color.White;

        public bool gameLose = false;
        public bool gameWin = false;

        public int vibeDuration = 0;
        public float vibeLeft = 0f;
        public float vibeRight = 0f;

        // Tower costs
        public int costT1L1 = 200;
        public int costT1L2 = 300;
        public int costT1L3 = 400;
        public int costT2L1 = 350;
        public int costT2L2 = 450;
        public int costT2L3 = 550;
        public int costT3L1 = 400;
        /// <summary>
        /// Type 3 costs 400 at each of its three levels.
        /// </summary>
        public int costT3L2 = 400;
        public int costT3L3 = 400;
        public int costT4L1 = 400;
        public int costT4L2 = 500;
        public int costT4L3 = 600;
        /// <summary>
        /// Type 5 has one cost and no per-level entries. In Tower.initializeTower, type 5 also sets
        /// only cost and no level stats.
        /// </summary>
        public int costT5 = 800;
        public int costT6L1 = 500;
        public int costT6L2 = 600;
        public int costT6L3 = 750;
        public int costT7L1 = 800;
        public int costT7L2 = 900;
        public int costT7L3 = 1000;

        /// <summary>
        /// The game clock is kept as three separate counters rather than one value.
        /// </summary>
        public int timeSplits = 0;
        public int timeSeconds = 0;
        public int timeMinutes = 0;

        public int towersBuilt = 0;
        public int enemiesDestroyed = 0;

        public bool level1speech = false;
        public bool level2speech = false;
        public bool level3speech = false;
        public bool level4speech = false;
        public bool level5speech = false;
        public bool level6speech = false;
        public bool level7speech = false;
        public bool level8speech = false;

        /// <summary>
        /// Built from four 255 components, so it is opaque white, the same value selectColor starts
        /// with.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Color skipColor = new Microsoft.Xna.Framework.Graphics.Color(255, 255, 255, 255);
    } 
}
