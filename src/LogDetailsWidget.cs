/*
 * Detail panel for one log message. It shows the type, the full text and the stack trace, and
 * colours the backing sprite by type. Show activates the panel, and a click on it hides it.
 */
using ArgoFramework;
using UnityEngine;

public class LogDetailsWidget : MonoBehaviour
{
    public UILabel LogType;
    public ArgoSprite LogTypeSubstarte;
    public UILabel LogText;
    public UILabel LogStackTrace;
    
    public Color LogSubstarteColor = Color.white;
    public Color WarningSubstarteColor = Color.yellow;
    public Color ErrorSubstarteColor = Color.red;
    
    private LogMessage logMessage;
    
		public void Show(LogMessage logMessage)
		{
			LogType.text = string.Format("{0}", logMessage.LogType);
			LogTypeSubstarte.Color = getSubstrateColor(logMessage.LogType);
            LogText.text = logMessage.Text;
            LogStackTrace.text = logMessage.StackTrace;
			gameObject.SetActive(true);
			this.logMessage = logMessage;
		}
		
		public void Hide()
		{
			gameObject.SetActive(false);
		}
		
		public void OnClick()
		{
			Hide();
		}
		
		/// <summary>
		/// The public field named LogType hides the enum inside this class, so the enum is written
		/// in full here. Assert and Exception fall back to the Log colour.
		/// </summary>
		private Color getSubstrateColor(UnityEngine.LogType logType)
		{
			switch (logType)
			{
				case UnityEngine.LogType.Log:
					return LogSubstarteColor;
				case UnityEngine.LogType.Warning:
					return WarningSubstarteColor;
				case UnityEngine.LogType.Error:
					return ErrorSubstarteColor;
				default:
					return LogSubstarteColor;
			}
		}
    
}
