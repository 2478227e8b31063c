using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CommonUIImpl.Buttons
{
    /// <summary>
    /// A row of icon buttons of which only some are shown.
    /// </summary>
    public class SimpleIconButtonsController : MonoBehaviour
    {
        public List<IconButton> IconButtons;

        /// <summary>
        /// Shows the buttons at the given indices and hides the others.
        /// </summary>
        public void ShowButtons(List<int> indices)
        {
            for (int i = 0; i < IconButtons.Count; i++)
                IconButtons[i].gameObject.SetActive(indices.Contains(i));
        }
    }
}
