/*
 * Keeps a reference layout size and derives from it a layout fitted to the screen's aspect ratio.
 * SetBaseLayout stores the reference size and recomputes the shared static values, which stay zero
 * until SetBaseLayout is first called.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

public class App : Singleton<App>
{
	private static float baseLayoutW = 1136;
	private static float baseLayoutH = 640;
	public static float BaseLayoutRatio;

	public static float LayoutW;
	public static float LayoutH;
	public static float LayoutRatio;

	protected App()
	{
	}

	public static float BaseLayoutH
	{
		get { return baseLayoutH; }
		private set { baseLayoutH = value; }
	}

	public static float BaseLayoutW
	{
		get { return baseLayoutW; }
		private set { baseLayoutW = value; }
	}

	protected override void Init(GameObject root)
	{
	}

	public void SetBaseLayout(Vector2 layout)
	{
		BaseLayoutW = layout.x;
		BaseLayoutH = layout.y;
		updateLayout();
	}

	private void updateLayout()
	{
		LayoutRatio = (float)Screen.width/Screen.height;
		BaseLayoutRatio = baseLayoutW/baseLayoutH;
		// The height stays at the base height and the width follows the screen aspect: base
		// 1136x640 on a 2:1 screen gives LayoutW 1280 and LayoutH 640.
		LayoutW = baseLayoutW/BaseLayoutRatio*LayoutRatio;
		LayoutH = LayoutW/LayoutRatio;
	}
}
