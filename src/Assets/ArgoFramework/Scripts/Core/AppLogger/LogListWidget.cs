/*
 * Lays out the rows for one page of log messages. It returns the previous rows to the pool and
 * stacks new pooled rows downward, and it reports the total height and the page label.
 */
using System.Collections.Generic;
using ArgoFramework;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.AppLogger
{
    public class LogListWidget : MonoBehaviour
    {
        public LogLinePull LogLinePull;
        public GameObject PageWidget;
        public UILabel PageLabel;
        public UIScrollView ScrollView;
        private int startIndex = 0;
        private float heigth;

        private List<LogMessage> items = new List<LogMessage>();

        private List<LogLine> itemsWidgets = new List<LogLine>();

        public float Heigth
        {
            get { return heigth; }
	    }
	
	    public void RefreshList(List<LogMessage> items)
		{
			Clear();
			this.items = new List<LogMessage>(items);
			for (var i = 0;
				 i < items.Count; ++i)
			{
				var logLine = LogLinePull.TakeSlot();
				// Each row sits at minus the running height and then adds its own height plus 10.
				// With LogLine.Heigth = 40, rows land at y = 0, -50, -100.
				logLine.transform.localPosition = new Vector3(0, -heigth, 0);
				logLine.UpdateData(items[i]);
				itemsWidgets.Add(logLine);
				heigth += logLine.Heigth + 10;
			}
		}
	    
	    public void RefreshPageWidget(int totalPage, int currentPage)
	    {
	    	// currentPage is zero-based, so index 0 of 3 reads "1 page of 3".
	    	WidgetsSetuper.SetText(PageLabel, string.Format("{0} page of {1}", currentPage + 1, totalPage));
	    }
		
		public void Clear()
		{
			foreach (var itemsWidget in itemsWidgets)
			{
				LogLinePull.ReleaseSlot(itemsWidget);
			}
			items.Clear();
			itemsWidgets.Clear();
			heigth = 0;
		}
	}
}
