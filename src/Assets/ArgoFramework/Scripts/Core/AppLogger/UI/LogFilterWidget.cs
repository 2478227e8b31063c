/*
 * Holds the set of log types the viewer shows, which starts as Warning and Error, and draws one
 * marker and one counter per type. AppLogWidget asks IsAvalibleLogType for each message. A filter
 * button toggles a type by name and then has AppLogWidget rebuild its filtered list before the
 * markers are redrawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.AppLogger.UI
{
		public class LogFilterWidget : MonoBehaviour
		{
			public AppLogWidget AppLogWidget;
			public GameObject LogFilterMarker;
			public GameObject WarningFilterMarker;
			public GameObject ErrorFilterMarker;
			public GameObject AssertFilterMarker;
			public GameObject ExceptionFilterMarker;
			public UILabel LogMessagesCount;
			public UILabel WarningMessagesCount;
			public UILabel ErrorMessagesCount;
			public UILabel AssertMessagesCount;
			public UILabel ExceptionMessagesCount;
			
			private List<LogType> avalibleLogTypes = new List<LogType>() { LogType.Warning, LogType.Error };
			
			private void Awake()
			{
				refreshView();
			}
			
			public bool IsAvalibleLogType(LogType logType)
			{
				return avalibleLogTypes.Contains(logType);
			}
	
	        /// <summary>
	        /// The dictionary must hold all five LogType keys, or the indexer throws. AppLogWidget
	        /// always passes a fully seeded dictionary.
	        /// </summary>
	        public void RefreshMessagesCount(Dictionary<LogType, int> messagesCount)
	        {
	            LogMessagesCount.text = string.Format("{0}", messagesCount[LogType.Log]);
	            WarningMessagesCount.text = string.Format("{0}", messagesCount[LogType.Warning]);
	            ErrorMessagesCount.text = string.Format("{0}", messagesCount[LogType.Error]);
	            AssertMessagesCount.text = string.Format("{0}", messagesCount[LogType.Assert]);
	            ExceptionMessagesCount.text = string.Format("{0}", messagesCount[LogType.Exception]);
	            
	        }
			
			/// <summary>
			/// The button passes a LogType member name such as "Error". Enum.Parse is
			/// case-sensitive here and throws on a name that matches no member. Clicking once
			/// removes an enabled type, and clicking again adds it back.
			/// </summary>
			public void OnFilterButtonClick(string logTypeName)
			{
				var logType = (LogType) System.Enum.Parse(typeof(LogType), logTypeName);
				if (avalibleLogTypes.Contains(logType))
				{
					avalibleLogTypes.Remove(logType);
				}
				else
				{
					avalibleLogTypes.Add(logType);
				}
				// The list is toggled first, so the rebuild in AppLogWidget already sees the new
				// set.
				AppLogWidget.OnFilterButtonClick();
				refreshView();
			}
			
			private void refreshView()
			{
				WidgetsSetuper.SetActive(LogFilterMarker, avalibleLogTypes.Contains(LogType.Log));
				WidgetsSetuper.SetActive(WarningFilterMarker, avalibleLogTypes.Contains(LogType.Warning));
				WidgetsSetuper.SetActive(ErrorFilterMarker, avalibleLogTypes.Contains(LogType.Error));
				WidgetsSetuper.SetActive(AssertFilterMarker, avalibleLogTypes.Contains(LogType.Assert));
				WidgetsSetuper.SetActive(ExceptionFilterMarker, avalibleLogTypes.Contains(LogType.Exception));
			}
		}
}
