/*
 * Holds the settings of one room as public fields for a concrete subclass to fill: trophy amounts,
 * entry fee, round and mini-round timing, bundle names and target-helper thresholds. Its only
 * behaviour is formatting some of these fields for logging.
 */
namespace Brarimex.Xcraft.Server
{
    public abstract class RoomModelBase
    {
        public int id;
        public string name;
        public int entryFee;
        public string image;
        public int maxTrophies;
        public string rules;
        public string gear;
        public int winTrophies;
        public int lossTrophies;
        public int requiredTrophies;
        public int fishNumber;
        public int miniRoundNumber;
        public int miniRoundTime;
        public bool hasTargetFish;
        public string sceneBundle;
        public string assetsBundle;
        public float targetHelperDistanceRequired;
        public float targetHelperTimeRequired;
        public float targetHelperThresholdTime;
        public int roundTime;

        protected RoomModelBase()
        {

        }

        public override string ToString()
        {
            // Only eleven fields are printed. maxTrophies, fishNumber, miniRoundNumber, roundTime,
            // hasTargetFish, both bundle names and two helper values are left out, so a log line
            // never shows them.
            return string.Format("id:{0}, name:{1}, entryFee:{2}, miniRoundTime:{3}, targetHelperTimeRequired:{4}, winTrophies:{5}, looseTrophies:{6}, requiered:{7}, rules:{8}, image:{9}, gear:{10}",
                id, name, entryFee, miniRoundTime, targetHelperTimeRequired, winTrophies, lossTrophies, requiredTrophies, rules, image, gear);
        }
    }
}
