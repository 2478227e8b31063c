/*
 * Keeps a lazily created, process-wide table of curve models keyed by name, and builds curve
 * objects from them. On first access the constructor loads a list of model file paths from config.
 * It then loads each file as a CurveDataModel and stores it under its bare file name. Callers look
 * models up with GetModel, or build an evaluator directly with GetCurve, which picks BezierCurve
 * or LinearCurve from the model's CurveType. SetCurveModel and SaveToConfig put a model into the
 * table, and SavePaths writes the path list back to config.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using ArgoFramework;
using UnityEngine;
using System.IO;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath.Curves
{
    public class CurveManager
    {
        public const string PathsConfigType = "CurveModelPaths";

        private static CurveManager instance;

        /// <summary>
        /// A single template is reused for every load: LoadCurves rewrites its Path before each
        /// ConfigManager.Load call.
        /// </summary>
        private readonly ConfigInfo curveModelTemplate = new ConfigInfo { IsSystem = true, ObjectType = typeof(CurveDataModel) };

        private List<string> modelPaths;
        private readonly Dictionary<string, CurveDataModel> models = new Dictionary<string, CurveDataModel>();

        /// <summary>
        /// The paths must be loaded first, because LoadCurves iterates modelPaths.
        /// </summary>
        private CurveManager()
        {
            DebugController.LogWarning("CurveManager LoadPathsFromConfig()");
            LoadPathsFromConfig();
            LoadCurves();
        }


        public static CurveManager Instance
        {
            get { return instance ?? (instance = new CurveManager()); }
        }

        public void DoNothing()
        {

        }

        /// <summary>
        /// Writes nothing when the path list is empty.
        /// </summary>
        public void SavePaths()
        {
            if (modelPaths.Count > 0)
            {
                SavePathsToConfig();
            }
        }

        /// <summary>
        /// Logs an error and returns null when the name is unknown, in which case GetCurve(string)
        /// also returns null.
        /// </summary>
        public CurveDataModel GetModel(string modelType)
        {
            CurveDataModel ret;
            if (!models.TryGetValue(modelType, out ret))
            {
                DebugController.LogError("Failed to load CurveDataModel " + modelType);
            }
            return ret;
        }

        public void SetCurveModel(string modelType, CurveDataModel curveDataModel)
        {
            if (curveDataModel != null)
            {
                models[modelType] = curveDataModel;
            }
        }

        public static AbstractCurve GetCurve(string modelType)
        {
            return GetCurve(Instance.GetModel(modelType));
        }

        /// <summary>
        /// Returns null for a null model, and for any CurveType other than Bezier and
        /// LinearInterpol.
        /// </summary>
        public static AbstractCurve GetCurve(CurveDataModel model)
        {
            if (model == null)
            {
                return null;
            }

            switch (model.CurveType)
            {
                case CurveType.Bezier:
                    return new BezierCurve(model);
                case CurveType.LinearInterpol:
                    return new LinearCurve(model);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Null models are ignored; any other model is stored in the table under modelType,
        /// replacing an existing entry.
        /// </summary>
        public static void SaveToConfig(string modelType, CurveDataModel model)
        {
            if (model == null)
            {
                return;
            }
            Instance.SetCurveModel(modelType, model);
        }

        private void processDirectory(string targetDirectory)
        {
            string srcPath = Application.dataPath + "/Resources/";
            Debug.Log("targetDirectory " + targetDirectory);
            modelPaths = new List<string>();

            var filePaths = Directory.GetFiles(targetDirectory, "*.xml", SearchOption.AllDirectories);
            foreach (string filePath in filePaths)
            {
                Debug.Log("filePath " + filePath);
                // Stores each path with forward slashes and with the project's Resources prefix
                // removed.
                modelPaths.Add(filePath.Replace("\\", "/").Replace(srcPath, string.Empty));
            }
        }

        private void LoadPathsFromConfig()
        {
            modelPaths = ConfigManager.LoadConfig<List<string>>(PathsConfigType);
        }

        private void SavePathsToConfig()
        {
            ConfigManager.SaveConfig(PathsConfigType, modelPaths);
        }

        private void SaveModelToConfig(string modelType, CurveDataModel curveDataModel)
        {
        }

        private void LoadCurves()
        {
            foreach (string path in modelPaths)
            {
                curveModelTemplate.Path = path;
                // The key is the file name without its directory or extension, so
                // "Curves/Jump.xml" becomes "Jump". Replace removes every ".xml" occurrence, not
                // only the suffix.
                string fileName = path.Replace("\\", "/");
                int index = fileName.LastIndexOf("/", StringComparison.InvariantCulture);
                fileName = fileName.Substring(index + 1);

                CurveDataModel curveDataModel = ConfigManager.Load(curveModelTemplate) as CurveDataModel;

                fileName = fileName.Replace(".xml", string.Empty);

                // The first model with a given name wins. Later files with the same name are
                // logged and skipped, and files that fail to load as a CurveDataModel are logged.
                if (curveDataModel != null && !models.ContainsKey(fileName))
                {
                    models.Add(fileName, curveDataModel);
                }
                else if (curveDataModel == null)
                {
                    DebugController.LogError("Curve model is null on path " + path);
                }
                else
                {
                    DebugController.LogError("Curve model dublicate " + fileName + " found on path " + path);
                }
            }

            Debug.Log("modelPaths " + modelPaths.Count);
        }
    }
}
