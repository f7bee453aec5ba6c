/*
 * Builds the level scene from SceneData through a lazily created singleton. The singleton creates
 * its group and cell builders when first accessed. Build stores a callback, builds groups and then
 * cells, and calls the callback synchronously. ReStart rebuilds only the cells, using the level
 * height and firing no callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class SceneBuilder
    {
        private static SceneBuilder _instance;
        /// <summary>
        /// Init runs right after construction, so the builders exist before any Build or ReStart
        /// call; there is no locking.
        /// </summary>
        public static SceneBuilder Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SceneBuilder();
                    _instance.Init();
                }
                return _instance;
            }
        }
        System.Action onBuildOver;
        GroupBuilder groupBuilder;
        CellBuilder cellBuilder;

        void Init()
        {
            groupBuilder = new GroupBuilder();
            cellBuilder = new CellBuilder();
        }

        /// <summary>
        /// The callback is invoked directly with no null check, so passing null makes the build end
        /// with an exception after both builders have run.
        /// </summary>
        public void Build(System.Action action)
        {
            this.onBuildOver = action;
            StartBuild();
        }

        void StartBuild()
        {
            SceneData sceneData = SceneData.Instance;
            List<XData> groupDatas = sceneData.groupDatas;
            List<XData> cellDatas = sceneData.cellDatas;
            // Groups are built before cells, and onBuildOver runs only after both have returned.
            groupBuilder.Build(groupDatas);
            cellBuilder.Build(cellDatas);
            onBuildOver();
        }

        public void ReStart()
        {
            SceneData sceneData = SceneData.Instance;
            List<XData> cellDatas = sceneData.cellDatas;
            // Rebuilds the cells from the current cellDatas and LevelDataManager height; groups
            // are left as they are.
            cellBuilder.BuildCells(cellDatas, LevelDataManager.Instance.height);
        }

        /// <summary>
        /// Returns a new DfaultXDataCreator on each call.
        /// </summary>
        public IXDataCreator GetXDataCreator()
        {
            return new DfaultXDataCreator();
        }
    }
}
