/*
 * Inspector-assigned labels and images for the profile window. coinBalanceObject is the container
 * that stays hidden unless the profile belongs to the local player.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileWindowConnector : MonoBehaviour
{
    public Text playerName;
    public Button closeButton;
    public Image avatar;
    public Text trophies;
    public Text coinBalance;
    public Text totalEarned;
    public Text duelsPlayed;
    public Text winPercentage;
    public Text gamesWon;
    public Text winStreak;
    public Text bestFishery;
    public Image divisionImage;
    public Text divisionName;
    public GameObject coinBalanceObject;
}
