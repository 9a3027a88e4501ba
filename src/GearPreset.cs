/*
 * Ids and levels of a rod, a reel and a third piece, built either from a server preset message or
 * from an opponent's pieces.
 */
using Com.Dorvoro.Mango.Pvp.Messages;


public class GearPreset : MsgConvertable<Com.Dorvoro.Mango.Pvp.Messages.GearPreset> {
        public int Index;
        public int Rod;
        public int Reel;
        public int Gear3;
        public int rodLevel;
        public int reelLevel;
        public int gear3Level;
        
        public GearPreset(Com.Dorvoro.Mango.Pvp.Messages.GearPreset msg)
        {
            fromMsg(msg);
        }

        /// <summary>
        /// The opponent constructors take the reel before the rod. Index stays 0, and this
        /// two-piece form also leaves Gear3 and gear3Level at 0.
        /// </summary>
        public GearPreset(Com.Dorvoro.Mango.Pvp.Messages.GearPiece reel, Com.Dorvoro.Mango.Pvp.Messages.GearPiece rod)
        {
            this.rodLevel = rod.Level;
            this.reelLevel = reel.Level;
            this.Rod = rod.ModelId;
            this.Reel = reel.ModelId;
        }

        public GearPreset(Com.Dorvoro.Mango.Pvp.Messages.GearPiece reel, Com.Dorvoro.Mango.Pvp.Messages.GearPiece rod, Com.Dorvoro.Mango.Pvp.Messages.GearPiece gear3)
        {
            this.rodLevel = rod.Level;
            this.reelLevel = reel.Level;
            this.gear3Level = gear3.Level;
            this.Rod = rod.ModelId;
            this.Reel = reel.ModelId;
            this.Gear3 = gear3.ModelId;
        }
}
