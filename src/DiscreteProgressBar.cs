/*
 * Shows a row of points for steps 0 through maxValue and an indicator bar for the progress made.
 * UpdateData reuses pooled point instances, sets each point's state from curValue, hides any spare
 * points and sizes the indicator. It then calls AdjustPoints, which spreads the active points
 * evenly across the background's scaled width.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using UnityEngine;

public class DiscreteProgressBar: MonoBehaviour
{
    public ArgoSprite Background;
    public ArgoSprite IndicatorBackground;

    public DiscreteProgressPoint DiscreteProgressPointPrefab;
    public GameObject PointsContainer;

    /// <summary>
    /// Number of points shown after the last UpdateData. AdjustPoints reads it.
    /// </summary>
    private int activeCount = 0;

    private readonly List<DiscreteProgressPoint> points = new List<DiscreteProgressPoint>();

    public void UpdateData(int maxValue, int curValue)
    {
        activeCount = 0;

        // Runs maxValue+1 times. With maxValue 4 and curValue 2, points 0 and 1 are Done, point 2
        // is Active, and points 3 and 4 are NotStarted. A negative maxValue shows no points.
        while (activeCount <= maxValue)
        {
            // The pool only grows. Points are created when first needed and reused afterwards.
            if (points.Count <= activeCount)
            {
                points.Add(PrefabHelper.Instantiate<DiscreteProgressPoint>(DiscreteProgressPointPrefab, PointsContainer));
            }

            points[activeCount].SetState(activeCount >= curValue
                ? (activeCount == curValue ? DiscreteProgressPointState.Active : DiscreteProgressPointState.NotStarted)
                : DiscreteProgressPointState.Done);

            points[activeCount].gameObject.SetActive(true);

            activeCount++;
        }

        // Points left over from a longer earlier call are hidden, not destroyed.
        for (int i = activeCount; i < points.Count; i++)
        {
            points[i].gameObject.SetActive(false);
        }

        if (maxValue <= 0)
        {
            IndicatorBackground.gameObject.SetActive(false);
        }
        else if(curValue <=1)
        {
            IndicatorBackground.gameObject.SetActive(false);
        }
        else
        {
            // Integer arithmetic. With a background width of 400, maxValue 4 and curValue 3, the
            // width is 400*2/4 = 200.
            IndicatorBackground.Width = Background.Width*(curValue - 1)/maxValue;
            IndicatorBackground.gameObject.SetActive(true);
        }

        AdjustPoints();
    }

    private void AdjustPoints()
    {
        // Spacing spans the background's width times its x scale. Five points on a 400-wide,
        // unscaled background get 100 apart, at x 0 to 400. A single point stays at x 0.
        float pointSpacing = activeCount > 1 ? Background.Width * Background.transform.localScale.x / (activeCount - 1) : 0f;

        for (int i = 0; i < activeCount; i++)
        {
            points[i].transform.localPosition = new Vector3(pointSpacing*i, Background.transform.localPosition.y);
        }
    }
}
