/*
 * Wraps a UI Slider; setMaxBoost sets the range and fills it, setBoost moves only the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostBar : MonoBehaviour
{
    public Slider slider;

    public void setBoost(float boost)
    {
        this.slider.value = boost;
    }

    public void setMaxBoost(float boost)
    {
        this.slider.maxValue = boost;
        this.slider.value = boost;
    }
}
