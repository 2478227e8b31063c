/*
 * Unity component that writes a TimeSpan to a label, building the text from per-unit format
 * strings through a format provider; both the strings and the provider can be replaced. The full
 * form shows the largest unit present together with the next smaller one (days with hours, hours
 * with minutes, minutes with seconds), or seconds alone. The short form shows only the largest
 * unit. An optional template wraps the result through string.Format.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Assets.ArgoFramework.Scripts.Core.Common;

using UnityEngine;

[SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class TimerWidget : MonoBehaviour
{
    public UILabel TimeLabel;

    private IFormatProvider formater = new ArgoFormater();
    /// <summary>
    /// Each format receives the unit count as argument 0; the text after the colon is a custom
    /// format string handed to the provider.
    /// </summary>
    private string dayFormat = "{0:day} ";
    private string hourFormat = " {0:hour} ";
    private string minFormat = " {0:min} ";
    private string secFormat = " {0:sec} ";

    // if string is not empty it's used to make a whole text, not just time
    // for example: completed an event in " + _template
    // you can use color tags in template
    private string _template;

    public void SetFormater(IFormatProvider formatProvider)
    {
        formater = formatProvider;
    }

    public void SetFormats(string day, string hour, string min, string sec)
    {
        dayFormat = day;
        hourFormat = hour;
        minFormat = min;
        secFormat = sec;
    }

    public void SetTemplate(string template)
    {
        _template = template;
    }

    public void SetValue(
        int days,
        int hours,
        int mins,
        int secs)
    {
        // The four-part TimeSpan constructor carries overflow between units, so 0 days and 25
        // hours becomes 1 day and 1 hour.
        var timeSpan = new TimeSpan(days, hours, mins, secs);
        SetValue(timeSpan, false, false);
    }

    public void SetValue(
        TimeSpan timeSpan,
        bool shortFormat = false,
        bool alwaysWithMinutes = false)
    {
        var resultStr = !shortFormat
            ? CreateTimeString(timeSpan, alwaysWithMinutes)
            : CreateShortTimeString(timeSpan);

        if (!string.IsNullOrEmpty(_template))
        {
            // The time text fills {0}; literal braces in the template must be doubled, or
            // string.Format throws.
            resultStr = string.Format(_template, resultStr);
        }

        TimeLabel.text = resultStr;
    }

    private string CreateShortTimeString(TimeSpan timeSpan)
    {
        var result = new System.Text.StringBuilder();

        // TotalDays is truncated, so 1 day 23 hours is short-formatted as the day count alone.
        var days = (int)timeSpan.TotalDays;
        if (days > 0)
        {
            result.AppendFormat(formater, dayFormat, days);
            return result.ToString();
        }

        if (timeSpan.TotalHours >= 1.0)
        {
            AppendHours(timeSpan, result);
            return result.ToString();
        }

        if (timeSpan.TotalMinutes >= 1.0)
        {
            AppendMinutes(timeSpan, result);
            return result.ToString();
        }

        AppendSeconds(timeSpan, result);
        return result.ToString();
    }

    private string CreateTimeString(TimeSpan timeSpan, bool alwaysWithMinutes)
    {
        var result = new System.Text.StringBuilder();

        var days = (int)timeSpan.TotalDays;
        if (days > 0)
        {
            result.AppendFormat(formater, dayFormat, days);
            // Hours here is the Hours component, not total hours: 2 days 5 hours 30 minutes shows
            // 2 days and 5 hours and drops the minutes.
            AppendHours(timeSpan, result);
            return result.ToString();
        }

        if (timeSpan.TotalHours >= 1.0)
        {
            AppendHours(timeSpan, result);
            AppendMinutes(timeSpan, result);
            return result.ToString();
        }

        // alwaysWithMinutes forces a minutes part below one minute, so 45 seconds shows as 0
        // minutes and 45 seconds.
        if (timeSpan.TotalMinutes >= 1.0 || alwaysWithMinutes)
        {
            AppendMinutes(timeSpan, result);
            AppendSeconds(timeSpan, result);
            return result.ToString();
        }

        AppendSeconds(timeSpan, result);
        return result.ToString();
    }

    private void AppendHours(TimeSpan ts, System.Text.StringBuilder builder)
    {
        builder.AppendFormat(formater, hourFormat, ts.Hours);
    }

    private void AppendMinutes(TimeSpan ts, System.Text.StringBuilder builder)
    {
        builder.AppendFormat(formater, minFormat, ts.Minutes);
    }

    private void AppendSeconds(TimeSpan ts, System.Text.StringBuilder builder)
    {
        builder.AppendFormat(formater, secFormat, ts.Seconds);
    }
}
