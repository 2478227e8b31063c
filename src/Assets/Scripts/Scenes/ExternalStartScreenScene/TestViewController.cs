/*
 * Shows a debug panel listing every variable from the variable-server manager. Awake hides the
 * content, and OnCloseClick hides it again. Show rebuilds the label text and then reveals the
 * panel, but only in debug builds. The text is a separator, the catalog string, another separator,
 * then each variable's name and value.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.CommonImpl.VarServers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

namespace Assets.Scripts.Scenes.ExternalStartScreenScene
{
    public class TestViewController : MonoBehaviour 
    {

        [SerializeField]
        private UILabel text;

        [SerializeField]
        private GameObject content;

        void Awake()
        {
            content.SetActive(false);
        }

        public void OnCloseClick()
        {
            content.SetActive(false);
        }

        public void Show()
        {
            // In non-debug builds the label is never filled and the content stays hidden.
            if (!Debug.isDebugBuild)
                return;

            text.text = string.Empty;

            var varsView = Singleton<CreepsVarServerManager>.Instance.GetVarsView();
            // Copying the keys into a list lets them be sorted without changing the view.
            var keys = new List<string> ( varsView.Keys );
                // Subtracting lengths orders values from shortest to longest. For lengths 3 and 10
                // the result is -7, so the 3-character value comes first. Equal lengths keep no
                // guaranteed order, because List.Sort is unstable.
                keys.Sort(( a, b ) => { return varsView[a].Length - varsView[b].Length; });

            text.text += " -------------------------------------------\n";

            text.text += Singleton<CreepsVarServerManager>.Instance.GetAzureCatalog();

            text.text += "\n ------------------------------------------\n\n\n\n";

            foreach (var key in keys)
            {
                text.text += "\n";
                text.text += String.Format("VarName: '{0}'", key);
                text.text += "\n";
                text.text += "VarValue:";
                text.text += "\n";
                text.text += varsView[key];
                text.text += "\n\n\n";
            }

            // The panel is revealed only after the whole text has been built.
            content.SetActive(true);
        }

    }
}
