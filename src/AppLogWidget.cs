/*
 * Keeps an in-game log viewer. Every Unity log message arrives through the log callback and is
 * stored three ways: in a full list, in a filtered list that follows LogFilterWidget's enabled
 * types, and in per-type counters. The filtered list is cut into pages of 50 and handed to
 * LogListWidget for display. In runtime mode each new message moves the view to the last page,
 * while history mode keeps the chosen page and shows the page controls. The panel opens on the L
 * key or on a near full-width horizontal drag, and OnCloseButtonClick hides it.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class AppLogWidget : PrefabSingleton<AppLogWidget, AppLogWidget.AppLogWidgetPrefabPath>
{
    public class AppLogWidgetPrefabPath : IPrefabPath
    {
        public string GetPrefabPath()
        {
            return "Prefabs/AppLogger/AppLoggerRoot";
        }
    }

    private const int pageSize = 50;

    public Assets.ArgoFramework.Scripts.Core.AppLogger.LogListWidget LogListWidget;
    public Assets.ArgoFramework.Scripts.Core.AppLogger.UI.LogFilterWidget LogFilterWidget;
    public GameObject Content;
    public GameObject RuntimeModeMarker;
    public GameObject HistoryModeMarker;
    
    private List<LogMessage> messages = new List<LogMessage>();
    private List<LogMessage> filteredMessages = new List<LogMessage>();
    /// <summary>
    /// All five LogType values start at zero, so OnLog can increment any key and
    /// LogFilterWidget.RefreshMessagesCount can read any key without a missing-key error.
    /// </summary>
    private Dictionary<LogType, int> messagesCount = new Dictionary<LogType, int>()
		{
			{ LogType.Log, 0 },
			{ LogType.Warning, 0 },
			{ LogType.Error, 0 },
			{ LogType.Assert, 0 },
			{ LogType.Exception, 0 }
		};
		private bool runtimeMode = true;
		private int currentPage = 0;
		private Vector3 startPos = Vector3.zero;
		private static int testI = 0;
		/// <summary>
		/// Integer division truncates toward zero, so 0 messages gives 1 + (-1)/50 = 1 page, 50
		/// gives 1 + 49/50 = 1, and 51 gives 1 + 50/50 = 2.
		/// </summary>
		public int TotalPages
		{
			get { return 1 + (filteredMessages.Count - 1) / pageSize; }
		}
        
		protected override void Init(GameObject root)
		{
			Application.RegisterLogCallback(OnLog);
			UICamera.onDragStart += onDragStart;
			UICamera.onDragEnd += onDragEnd;
			Content.SetActive(false);
			ReregisterLogCallback();
		}

		/// <summary>
		/// Runs for each log message. The message always goes into messages and the counters, but
		/// only into filteredMessages when its type is currently enabled.
		/// </summary>
		private void OnLog(string logString, string stackTrace, LogType type)
		{
			var message = new LogMessage
			{
				LogType = type,
				Text = logString,
				StackTrace = stackTrace
			};
			
			messages.Add(message);
			if (LogFilterWidget.IsAvalibleLogType(message.LogType))
			{
				filteredMessages.Add(message);
			}
			messagesCount[message.LogType]++;
			
			if (runtimeMode)
			{
				currentPage = TotalPages - 1;
			}
			RefreshView();
			
			// The scroll bar is set to 1 when the stacked rows are taller than the screen, and to
			// 0 otherwise.
			LogListWidget.ScrollView.verticalScrollBar.value = LogListWidget.Heigth > Screen.height ? 1 : 0;
			LogFilterWidget.RefreshMessagesCount(messagesCount);
		}

		private void onDragStart(GameObject go)
		{
			startPos = UICamera.currentTouch.pos;
		}
		
		private void onDragEnd(GameObject go)
		{
			var deltaX = Mathf.Abs(UICamera.currentTouch.pos.x - startPos.x);
			// With a screen 1080 pixels wide, a drag must cover at least 972 pixels horizontally
			// to open the panel. Vertical movement is ignored.
			if (deltaX >= Screen.width * 0.9f)
			{
				SetVisible(true);
			}
		}
		
		private void Update()
		{
            // Application.RegisterLogCallback holds a single handler, so calling it every frame
            // puts OnLog back if other code has registered its own handler.
            ReregisterLogCallback();
			if (Input.GetKeyDown(KeyCode.L))
			{
				SetVisible(true);
			}

			if (Input.GetKeyDown(KeyCode.M))
			{
				Debug.LogError("AppLogWidget.TerstLog(" + testI + ")");
				testI++;
			}
		}
		
		public void ReregisterLogCallback()
		{
			Application.RegisterLogCallback(OnLog);
		}

		public void RefreshView()
		{
			WidgetsSetuper.SetActive(RuntimeModeMarker, runtimeMode);
			WidgetsSetuper.SetActive(HistoryModeMarker, !runtimeMode);
			
			WidgetsSetuper.SetActive(LogListWidget.PageWidget, !runtimeMode);
	
			// The filtered list can shrink after a clear or a filter change. Clamping keeps the
			// page index within range, so after a clear it drops to 0.
			if (currentPage >= TotalPages)
			{
				currentPage = TotalPages - 1;
			}
			
			var pageMessages = getPageMessages(filteredMessages, currentPage);
			
			LogListWidget.RefreshList(pageMessages);
			LogListWidget.RefreshPageWidget(TotalPages, currentPage);
		}
		
		public void SetVisible(bool state)
		{
			Content.SetActive(state);
			RefreshView();
		}
		
		public void OnCloseButtonClick()
		{
			SetVisible(false);
		}
		
		/// <summary>
		/// Switching into runtime mode jumps to the last page. Switching into history mode leaves
		/// the current page as it is.
		/// </summary>
		public void OnRuntimeButtonClick()
		{
			runtimeMode = !runtimeMode;
			if (runtimeMode)
			{
				currentPage = TotalPages - 1;
			}
			RefreshView();
		}
		
		public void OnClearButtonClick()
		{
			messages.Clear();
			filteredMessages.Clear();
			
			// A new dictionary is built so every LogType key is present again with a count of
			// zero.
			messagesCount = new Dictionary<LogType, int>()
		    {
			    { LogType.Log, 0 },
			    { LogType.Warning, 0 },
			    { LogType.Error, 0 },
			    { LogType.Assert, 0 },
			    { LogType.Exception, 0 }
		    };
			LogFilterWidget.RefreshMessagesCount(messagesCount);
			
			RefreshView();
		}
		
		public void OnFilterButtonClick()
		{
			// The list is rebuilt from the full message list, so messages hidden earlier come back
			// when their type is enabled again.
			filteredMessages = getFilteredMessages(messages);
			RefreshView();

		    LogListWidget.ScrollView.verticalScrollBar.value = 0;
		}
		
		public void OnNextPageClick()
		{
			if (currentPage + 1 < TotalPages)
			{
				currentPage++;
			}
			RefreshView();
            LogListWidget.ScrollView.verticalScrollBar.value = 0;
        }
		
		public void OnLastPageClick()
		{
			currentPage = TotalPages - 1;
			RefreshView();
		    LogListWidget.ScrollView.verticalScrollBar.value = 0;
		}
		
		public void OnPreviousPageClick()
		{
			if (currentPage > 0)
			{
				currentPage--;
			}
			RefreshView();
            LogListWidget.ScrollView.verticalScrollBar.value = 0;
        }
		
		public void OnFirstPageClick()
		{
			currentPage = 0;
			RefreshView();
            LogListWidget.ScrollView.verticalScrollBar.value = 0;
        }
		
		private List<LogMessage> getFilteredMessages(List<LogMessage> messages)
		{
			var filteredMessages  = new List<LogMessage>();
			foreach (var message in messages)
			{
				if (LogFilterWidget.IsAvalibleLogType(message.LogType))
				{
					filteredMessages.Add(message);
				}
			}
			return filteredMessages;
		}
		
		private List<LogMessage> getPageMessages(List<LogMessage> messages, int pageIndex)
		{
			var pageMessages = new List<LogMessage>();
			// Page index 2 copies indices 100 to 149. The last page stops early at messages.Count,
			// so 120 messages give 20 entries.
			for (int i = pageSize * pageIndex, j = 0; i < messages.Count && j < pageSize; i++, j++) 
			{
				pageMessages.Add(messages[i]);
			}
			return pageMessages;
		}
}
