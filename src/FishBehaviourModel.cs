using System.Collections.Generic;

public class FishBehaviourModel
{
    public int id;
    public int fishId;
    
    /// <summary>
    /// How sensible fish to stimuli (&lt;0; 1&gt;)
    /// </summary>
    public float sensitivity;
    public float sensitivityVariance;
    
    /// <summary>
    /// World size of a smell radius (1..10)
    /// </summary>
    public float smellRadius;
    public float smellRadiusVariance;
    
    /// <summary>
    /// How important the factor be during decision making (1..10)
    /// </summary>
    public float smellStrength;
    public float smellStrengthVariance;

    public float minSpeed;
    public float maxSpeed;
    public float speedVariance;

    public int turningSpeed;
    public int turningVariance;

    public bool isSpeedModifierEnabled;

    public float curveTime;
    public float amplitude;
    public float headAmplitude;
    public float phase;
    public float delay;

    public bool isAnimated;
    public float snake;

    public List<float> speedModifier;

    /// <summary>
    /// Looked up in the global model on every access, with no caching.
    /// </summary>
    public FishModel FishModel
    {
        get
        {
            return Singleton<Model>.Get.fishes[fishId];
        }
    }
}
