/*
 * Shows health on a Slider and tints its fill from a Gradient at the slider's normalized value, so
 * 50 of 100 evaluates at 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public void setHealth(int health)
    {
        this.slider.value = health;
        fill.color = gradient.Evaluate(this.slider.normalizedValue);
    }

    public void setMaxHealth(int health)
    {
        this.slider.maxValue = health;
        this.slider.value = health;
        fill.color = gradient.Evaluate(1f);
    }
}
