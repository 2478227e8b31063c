/*
 * One row in the log list. Initialize runs once per pooled instance: it sets the label width to
 * the scroll panel's clip width minus 75 and makes a drag on the row scroll the list. UpdateData
 * fills the row for each message it shows, and a click opens that message in the details widget.
 */
using ArgoFramework;
using UnityEngine;

public class LogLine : MonoBehaviour
{
    public UILabel Message;
    public UISprite Substarte;
    
    public Color LogSubstarteColor = Color.white;
    public Color WarningSubstarteColor = Color.yellow;
    public Color ErrorSubstarteColor = Color.red;
    
    private LogMessage logMessage;
    private LogDetailsWidget logDetailsWidget;

    /// <summary>
    /// The label height plus 10 padding. LogListWidget adds another 10 between rows.
    /// </summary>
    public int Heigth
    {
        get { return Message.height + 10; }
    }
    
    public void OnClick()
    {
        logDetailsWidget.Show(logMessage);
    }

    public void Initialize(LogDetailsWidget logDetailsWidget, UIScrollView scrollView)
    {
        Message.width =  (int)(scrollView.panel.finalClipRegion.z - 75);
        var dragScrollView = Substarte.gameObject.AddComponent<UIDragScrollView>();
        dragScrollView.scrollView = scrollView;
        this.logDetailsWidget = logDetailsWidget;
    }
    
    public void UpdateData(LogMessage message)
    {
        Message.text = replaceTags(message.Text);
        Substarte.color = getSubstrateColor(message.LogType);
        logMessage = message;
    }
    
    /// <summary>
    /// Angle brackets become square brackets, so "&lt;b&gt;x" displays as "[b]x".
    /// </summary>
    private string replaceTags(string text)
    {
        return text.Replace("<", "[").Replace("</", "[/").Replace(">", "]");
    }
    
    /// <summary>
    /// Assert and Exception rows get black, unlike the details panel, which uses the Log colour for
    /// them.
    /// </summary>
    private Color getSubstrateColor(LogType logType)
	{
		switch (logType)
		{
			case LogType.Log:
				return LogSubstarteColor;
			case LogType.Warning:
				return WarningSubstarteColor;
			case LogType.Error:
				return ErrorSubstarteColor;
			default:
				return Color.black;
		}
	}
}
