/*
 * Base class for UI components with setters for sprites, labels, widgets, sliders and progress
 * bars, plus an empty virtual UpdateData hook that subclasses can override to refresh from a
 * context object. Each setter does nothing when its target is null, so callers can pass optional
 * references without checking them. Progress bar values are clamped to the 0..1 range before they
 * are handed to the bar.
 */
using UnityEngine;

public abstract class ArgoWidget : MonoBehaviour
{

	public virtual void UpdateData(object context)
	{
	}

	protected void setSprite(UISprite target, string spriteName)
	{
		if (null != target)
		{
			target.spriteName = spriteName;
		}
	}

	protected void setAtlas(ArgoSprite target, string atlasName)
	{
		if (null != target)
		{
			target.Atlas = atlasName;
		}
	}

	protected void setSprite(ArgoSprite target, string spriteName)
	{
		if (null != target)
		{
			target.SpriteName = spriteName;
		}
	}

	/// <summary>
	/// Only alpha changes; red, green and blue are copied from the current color, so (1, 0.5, 0, 1)
	/// with value 0.3 becomes (1, 0.5, 0, 0.3).
	/// </summary>
	protected void setAlpha(UISprite target, float value)
	{
		if (null != target)
		{
			target.color = new Color(
				target.color.r,
				target.color.g,
				target.color.b,
				value);
		}
	}

	protected void setAlpha(ArgoSprite target, float value)
	{
		if (null != target)
		{
			target.Color = new Color(
				target.Color.r,
				target.Color.g,
				target.Color.b,
				value);
		}
	}

	protected void setText(UILabel target, string text)
	{
		if (null != target)
		{
			target.text = text;
		}
	}

	protected void setActive(MonoBehaviour target, bool active)
	{
		if (null != target && null != target.gameObject)
		{
			target.gameObject.SetActive(active);
		}
	}

	protected void setActive(GameObject target, bool active)
	{
		if (null != target)
		{
			target.SetActive(active);
		}
	}

	protected void setColor(UIWidget target, Color color)
	{
		if (null != target)
		{
			target.color = color;
		}
	}

	protected void setColor(ArgoSprite target, Color color)
	{
		if (null != target)
		{
			target.Color = color;
		}
	}

	protected void setFillAmount(UISprite target, float value)
	{
		if (null != target)
		{
			target.fillAmount = value;
		}
	}

	protected void setFillAmount(ArgoSprite target, float value)
	{
		if (null != target)
		{
			target.FillAmount = value;
		}
	}

	protected void setUISliderValue(UISlider slider, float value)
	{
		if (null != slider)
		{
			slider.value = value;
		}
	}

	protected void setProgressBarValue(IProgressBar progressBar, float value)
	{
		if (null != progressBar)
		{
			// Clamped first, so 1.4 reaches the bar as 1 and -0.2 as 0.
			progressBar.SetValue(converPrograssBarValue(value));
		}
	}

	/// <summary>
	/// typeName must not be null; a trimmed result is maxLength characters plus "...", so
	/// "Longsword" with maxLength 4 gives "Long...".
	/// </summary>
	protected string trimStringEnd(string typeName, int maxLength)
	{
		if (typeName.Length > maxLength)
		{
			typeName = typeName.Substring(0, maxLength) + "...";
		}
		return typeName;
	}

	/// <summary>
	/// Starts the animation only if it has completed and stops it only if it is running, so
	/// repeated calls with the same state do not restart or re-stop it.
	/// </summary>
	protected void setSimpleScaleCyclicalAnimationWidgetAnimation(GameObject obj, bool state)
	{
		if(null != obj)
		{
			var animScript = obj.GetComponent<SimpleScaleCyclicalAnimationWidget>();
			if(null != animScript)
			{
				if(state)
				{
					if(animScript.IsComplete())
					{
						animScript.StartAnimation();
					}
				}
				else
				{
					if(!animScript.IsComplete())
					{
						animScript.StopAnimation();
					}
				}
			}
		}
	}

	/// <summary>
	/// NaN fails both comparisons and is returned unchanged; 0.4 is returned as is.
	/// </summary>
	private float converPrograssBarValue(float value)
	{
		if (value < 0)
		{
			return 0;
		}
		else if (value > 1)
		{
			return 1;
		}

		return value;
	}
}
