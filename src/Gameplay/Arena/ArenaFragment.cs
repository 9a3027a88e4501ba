/*
 * Fills one arena card in a selection list. It looks up the room model for the given index, writes
 * that model's entry fee, round time and trophy values into labels, and shows how many trophies
 * separate the player from the arena price. Unlocked cards get a button listener that reports the
 * room id back through the supplied callback, while locked cards show the lock visuals.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Arena
{
    public class ArenaFragment : MonoBehaviour
    {
        public Button arenaButton;
        public Text arenaButtonText;
        public Text arenaName;
        public RectTransform lockOverlay;
        public Text prize;
        public Text entryFee;
        public Text winTrophies;
        public Text looseTrophies;
        public GameObject lockBlend;
        public Text winMore;
        private int roomId;
        System.Action<int> onChoosed;

        /// <summary>
        /// Returns before touching any label when the model lookup yields null, leaving the card as
        /// it was. The "win more" count is the absolute gap, so a price of 300 with 120 trophies
        /// shows "Win 180 more".
        /// </summary>
        internal void Setup(int i, System.Action<int> onChoosedArena, string arenaName, int price, int playerTrophies, bool locked = false)
        {
            var roomModel = Singleton<HelloModel>.Get.GetRoomModel(i);
            if (roomModel == null)
            {
                return;
            }
            SetEntryFee(roomModel.entryFee);
            SetPrize(roomModel.roundTime);
            SetWinTrophies(roomModel.winTrophies);
            SetLooseTrophies(roomModel.lossTrophies);

            SetWinmoreTrophies(Mathf.Abs(price - playerTrophies));

            roomId = roomModel.id;
            this.arenaName.text = arenaName;
            this.onChoosed = onChoosedArena;
            arenaButtonText.text = price.ToString();
            if (!locked)
            {
                // The lambda reads onChoosed at click time and passes roomModel.id, not the index
                // i.
                arenaButton.onClick.AddListener(() =>
                    {
                        if (onChoosed != null) onChoosed(roomId);
                    });
            }
            LockState(locked);
        }

        internal void LockState(bool state)
        {
            lockOverlay.gameObject.SetActive(state);
            lockBlend.gameObject.SetActive(state);
            // The object two levels above the winMore label is toggled together with the overlays.
            winMore.transform.parent.parent.gameObject.SetActive(state);
        }

        private void SetWinmoreTrophies(int neededToUnlock)
        {
            winMore.text = string.Format("{0}{1}{2}", "Win ", neededToUnlock, " more");
        }

        private void SetPrize(int prize)
        {
            this.prize.text = string.Format("{0}{1}", "time: ", prize.ToString());
        }

        private void SetEntryFee(int fee)
        {
            entryFee.text = string.Format("{0}{1}", "entry fee: ", fee.ToString());
        }

        private void SetWinTrophies(int trophies)
        {
            winTrophies.text = string.Format("{0}{1}", "win: ", trophies.ToString());
        }

        private void SetLooseTrophies(int trophies)
        {
            looseTrophies.text = string.Format("{0}{1}", "loss: ", trophies.ToString());
        }
    }
}
