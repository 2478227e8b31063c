/*
 * Collects game objects from components, and resolves a component of type TComponent from an
 * object that may be that component, a GameObject, or another Component on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public class ComponentHelper
    {
        public static List<GameObject> GetGameObjects<T>(List<T> monoBehaviours) where T : Component
        {
            List<GameObject> gameObjects = new List<GameObject>();
            foreach (var monoBehaviour in monoBehaviours)
            {
                gameObjects.Add(monoBehaviour.gameObject);
            }
            return gameObjects;
        }

        public static TComponent GetComponent<TComponent>(object obj)
            where TComponent : Component
        {
            // The direct cast comes first, so passing the wanted component returns it without a
            // lookup.
            var cmp = obj as TComponent;
            if (cmp == null)
            {
                var gameObject = obj as GameObject;
                if (gameObject != null)
                {
                    cmp = gameObject.GetComponent<TComponent>();
                }
                else
                {
                    var component = obj as Component;
                    if (component != null)
                    {
                        cmp = component.GetComponent<TComponent>();
                    }
                }
            }
            // When nothing is found, MaybeThrow throws in debug builds but only logs in other
            // builds. Callers must therefore still handle a null result.
            if (cmp == null)
            {
                ExceptionHelper.MaybeThrow(new System.NullReferenceException(
                    string.Format("{0} not found", typeof(TComponent))));
            }
            return cmp;
        }
    }
}
