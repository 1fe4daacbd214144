/*
 * Links the first QUALARASlider under this object to a float setting that a subclass supplies: the
 * slider is seeded from GetSliderValue, and every slide is forwarded to OnSliderUpdated.
 */
using UnityEngine;


[AddComponentMenu("")]
public abstract class SliderBase : MonoBehaviour
{
    private QUALARASlider slider;


    public virtual void Init() {}

    // ======================================================================
    void Awake()
    {
        // Searches inactive children too; with none found it logs an error and leaves slider
        // unset, and with several it warns and uses the first.
        QUALARASlider[] sliders = transform.GetComponentsInChildren<QUALARASlider>(true);
        if (sliders.Length == 0)
        {
            GeneratedPlugin.DebugLogError(name + ": No QUALARASlider components found in children!");
            return;
        }
        else if (sliders.Length > 1)
        {
            GeneratedPlugin.DebugLogWarning(name + ": Too many QUALARASlider components found in children! What do I do!?");
        }

        slider = sliders[0];
        slider.SetSlidingCallback(SliderUpdated);
        // Seeds the slider right after the callback is set.
        OnEnable();
    }

    // ======================================================================
    void OnEnable()
    {
        slider.SetScrollValue(GetSliderValue(), true, false);
    }

    // ======================================================================
    private void SliderUpdated()
    {
        OnSliderUpdated(slider.GetScrollValue());
    }

    public abstract float GetSliderValue();
    public abstract void OnSliderUpdated(float val);
}
