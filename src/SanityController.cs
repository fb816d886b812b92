/*
 * Drives a camera distortion effect from one 0-1 value. The static SetIntensity stores target
 * intensity and period on the single instance. Each frame, Update eases the effect toward those
 * targets and derives rotation speed from the current period.
 */
using UnityEngine;

public class SanityController : MonoBehaviour
{
    [SerializeField]
    CameraEffect m_CameraEffect;
    [SerializeField]
    float m_MaxIntensity = 0.3f;
    [SerializeField]
    float m_IntensityChangeSpeed = 10f;
    [SerializeField]
    RangedFloat m_PeriodMultiplier = new RangedFloat() { minValue = 5f, maxValue = 10f };
    [SerializeField]
    float m_PeriodChangeSpeed = 10f;
    [SerializeField, Tooltip("In degrees")]
    float m_RotationPerCycle = 5f;
    [SerializeField]
    float m_RotationChangeSpeed = 10f;

    float m_TargetIntensity;
    /// <summary>
    /// Starts at 10, the same period Awake writes to the effect, so nothing moves before the first
    /// SetIntensity call.
    /// </summary>
    float m_TargetPeriod = 10f;
    float m_TargetRotationSpeed;

    public static SanityController Inst
    {
        get
        {
            // Looks the instance up lazily, so SetIntensity also works when called before this
            // object's Awake has run.
            if (m_Inst == null)
            {
                m_Inst = FindObjectOfType<SanityController>();
            }

            return m_Inst;
        }
    }

    static SanityController m_Inst;
    
    void Awake()
    {
        // Destroy duplicate instances
        if(m_Inst != null && m_Inst != this)
        {
            Destroy(gameObject);
            return;
        }

        m_Inst = this;

        // Reset
        m_CameraEffect.intensity = 0;
        m_CameraEffect.period = 10f;
        m_CameraEffect.rotationSpeed = 0f;
    }

    /// <summary>
    /// The range is 0-1.
    /// </summary>
    public static void SetIntensity(float value)
    {
        Inst.SetIntensityTarget(value);
    }

    void SetIntensityTarget(float value)
    {
        // With the default maximum of 0.3, a value of 0.5 gives a target of 0.15.
        m_TargetIntensity = m_MaxIntensity * value;
        // The value is inverted, so value 1 evaluates the range at 0 and value 0 evaluates it at
        // 1.
        m_TargetPeriod = m_PeriodMultiplier.Evaluate(1 - value);
    }

    void Update()
    {
        m_CameraEffect.intensity = Mathf.MoveTowards(m_CameraEffect.intensity, m_TargetIntensity, m_IntensityChangeSpeed * Time.deltaTime);
        m_CameraEffect.period = Mathf.MoveTowards(m_CameraEffect.period, m_TargetPeriod, m_PeriodChangeSpeed * Time.deltaTime);
        // Rotation speed follows the eased period: 5 degrees with a period of 10 gives 2.
        m_CameraEffect.rotationSpeed = (4 * m_RotationPerCycle) / m_CameraEffect.period;
    }
}
