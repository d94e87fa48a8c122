/*
 * Builds and drives a square grid. RecreateLaunchpad spawns elementCount × elementCount BoxUnit
 * cells under fieldRoot, plus one ContingentUnit header above each column and one LpuUnit header
 * to the left of each row, all stored in dictionaries keyed by index. The Set* methods look units
 * up by index and pass state, text or data to them, ignoring indices they do not find, and the box
 * setters go through CheckBoxRange. Each unit's Click is wired to an On*Click method that filters
 * the index and calls the matching public callback. RecreateLaunchpad must run first, since the
 * header dictionaries stay null until it does.
 */
using System.Collections.Generic;
using UnityEngine;

    public class ModuleLaunchpad : MonoBehaviour {
    
        /// <summary>
        /// Side length of the whole grid in fieldRoot local units; each cell gets fieldSize /
        /// elementCount.
        /// </summary>
        public float fieldSize=100;
        //Панель
        public GameObject GraphPanel;

        public Transform fieldRoot;

        public BoxUnit boxGrayPrefab;
        public BoxUnit boxBlackPrefab;

        public ContingentUnit contingentPrefab;
        public LpuUnit lpuPrefab;

        public GameObject LPUSelector;
        public GameObject ContengentSelector;
        //запомнить
        Dictionary<int, GameObject> LPUSelectors = new Dictionary<int, GameObject>();
        /// <summary>
        /// Together with LPUSelectors, holds the marker spawned for each selected header, keyed by
        /// index, so a later call can find and destroy it.
        /// </summary>
        Dictionary<int, GameObject> ContSelectors = new Dictionary<int, GameObject>();

        //коллекция
        Dictionary<int, ContingentUnit> contingents;
        //коллекция
        Dictionary<int, LpuUnit> lpus;
        //коллекция
        Dictionary<int, Dictionary<int, BoxUnit>> boxes;

        //количество
        int m_elementCount;

        //размер элемента
        float m_elementSize;

        /// <summary>
        /// Cell side length from the last RecreateLaunchpad, and 0 before the first one.
        /// </summary>
        public float ElementSize
        {
            get { return m_elementSize; }
        }

        /// <summary>
        /// Returned as a float, though it is stored as an int.
        /// </summary>
        public float ElementCount
        {
            get { return m_elementCount; }
        }

        /// <summary>
        /// Divides the factor passed to BoxUnit.AdjustScale: with cells of 25 a value of 1 gives
        /// 25, and a value of 5 gives 5.
        /// </summary>
        public int boxSizeMultuiplier = 1;

        public UnitClickCallback onLpuSelect;
        public UnitClickCallback onContingentSelect;
        public BoxClickCallBack onBoxSelect;

        void Awake()
        {

        }

        public void RecreateLaunchpad(int elementCount)
        {
            
            // The old markers are children of fieldRoot and are destroyed by the loop below, so
            // their entries are dropped here.
            LPUSelectors.Clear();
            ContSelectors.Clear();

            m_elementCount = elementCount;

             //удаляем дочерние объекты поля
             for (int objIndex = 0; objIndex < fieldRoot.childCount; objIndex++)        
            {
                 // Destroy is deferred to the end of the frame, so childCount does not shrink
                 // while the loop runs and every old child is reached; the old objects stay in the
                 // scene until then.
                 Destroy(fieldRoot.GetChild(objIndex).gameObject);                
            }                       

            //Определяем размер квадрата поля
            m_elementSize = this.fieldSize / elementCount;

            //создаем поле
            boxes = new Dictionary<int, Dictionary<int, BoxUnit>>();

            contingents = new Dictionary<int, ContingentUnit>();

            lpus = new Dictionary<int, LpuUnit>();

            //the number of cells
            for (int i = 0; i < elementCount; i++)
            {
                // The outer key i sets a cell's x and the inner key j sets its z; with
                // elementCount 0 no loop runs and all three collections stay empty.
                boxes.Add(i, new Dictionary<int, BoxUnit>());

                for (int j = 0; j < elementCount; j++)
                {
                    // Only j's parity picks the prefab: odd j uses the gray one and even j the
                    // black one, so each j row is uniform.
                    BoxUnit cubeTemplate = j % 2 == 1 ? boxGrayPrefab : boxBlackPrefab;

                    GameObject newObj = Instantiate(cubeTemplate.gameObject) as GameObject;

                    newObj.transform.parent = fieldRoot;

                    newObj.MoveToLayer(fieldRoot);

                    // Example: fieldSize 100 and elementCount 4 give cells of 25, so cell (1, 2)
                    // sits at (37.5, 3, -62.5); x grows with i, z falls with j, and y 3 lifts
                    // cells above the headers at y 0.
                    newObj.transform.localPosition = new Vector3((i + 0.5f) * m_elementSize, 3, -(j + 0.5f) * m_elementSize);

                    // Applied once to each fresh clone, so the factor scales from the prefab's own
                    // collider and highlight size.
                    newObj.GetComponent<BoxUnit>().AdjustScale(m_elementSize / boxSizeMultuiplier);

                    // The click reports the id assigned below, which equals (i, j).
                    newObj.GetComponent<BoxUnit>().Click += new BoxUnit.BoxClick(OnBoxClick);

                    newObj.name = i + "_" + j;

                    newObj.GetComponent<BoxUnit>().id = new Vector2(i, j);

                    boxes[i].Add(j, newObj.GetComponent<BoxUnit>());
                    
                    newObj.gameObject.SetActive(true);
                }

                GameObject newObjContingent = Instantiate(contingentPrefab.gameObject) as GameObject;

                newObjContingent.transform.parent = fieldRoot;
                newObjContingent.MoveToLayer(fieldRoot);

                // Column header i sits half a cell beyond the first row on the positive z side,
                // aligned with column i, e.g. (37.5, 0, 12.5) for i 1 with cells of 25.
                newObjContingent.transform.localPosition = new Vector3((i + 0.5f) * m_elementSize, 0, 0.5f * m_elementSize);
                
                newObjContingent.name = "content_" + i;

                newObjContingent.GetComponent<ContingentUnit>().id = i;

                newObjContingent.GetComponent<ContingentUnit>().SetState(0);
                
                // Header clicks reach OnContingentClick with the header's id, i.e. i.
                newObjContingent.GetComponent<ContingentUnit>().Click += new ContingentUnit.ContingentClick(OnContingentClick);
                                                
                newObjContingent.SetActive(true);

                contingents.Add(i, newObjContingent.GetComponent<ContingentUnit>());

                GameObject newObjLPU = Instantiate(lpuPrefab.gameObject) as GameObject;

                newObjLPU.transform.parent = fieldRoot;
                newObjLPU.MoveToLayer(fieldRoot);

                // Row header i sits half a cell left of x 0 at the z of row i, e.g. (-12.5, 0,
                // -62.5) for i 2 with cells of 25.
                newObjLPU.transform.localPosition = new Vector3(-0.5f * m_elementSize, 0, -(i + 0.5f) * m_elementSize);

                newObjLPU.name = "lpu_" + i;

                newObjLPU.GetComponent<LpuUnit>().id = i;

                newObjLPU.GetComponent<LpuUnit>().SetState(0);

                newObjLPU.GetComponent<LpuUnit>().Click += new LpuUnit.LpuClick(OnLpuClick);
                
                newObjLPU.SetActive(true);

                lpus.Add(i, newObjLPU.GetComponent<LpuUnit>());

            }
        }

        public void SetLpuText(int index, string text)
        {
            LpuUnit currentUnit;

            // An index not in lpus does nothing.
            if (lpus.TryGetValue(index, out currentUnit))
            {
                //контент
                currentUnit.SetText(text);
            }
        }

        /// <summary>
        /// Applies the state, then keeps the marker in step: state 2 adds one if none exists, and
        /// any other state removes an existing one. A repeated state 2 also reaches the removal
        /// branch, so two state 2 calls in a row leave no marker.
        /// </summary>
        public void SetLpuSelected(int index, int state)
        {
            LpuUnit currentUnit;

            if (lpus.TryGetValue(index, out currentUnit))
            {
                currentUnit.SetState(state);
                if (state == 2 && !LPUSelectors.ContainsKey(index))
                {
                    GameObject selector = Instantiate(LPUSelector) as GameObject;
                    selector.transform.parent = fieldRoot;
                    selector.MoveToLayer(fieldRoot);
                    // The marker goes to the row's z, with y taken from the prefab.
                    selector.transform.localPosition = new Vector3(selector.transform.localPosition.x, LPUSelector.transform.localPosition.y, -(index + 0.5f) * m_elementSize);
                    // Width is 80% of a cell, e.g. 20 for cells of 25, while the other axes keep
                    // their scale.
                    selector.transform.localScale = new Vector3(m_elementSize * 0.8f, selector.transform.localScale.y, selector.transform.localScale.z);
                    selector.gameObject.SetActive(true);
                    LPUSelectors.Add(index, selector);

                }
                else if( LPUSelectors.ContainsKey(index) )
                {
                    Destroy(LPUSelectors[index]);
                    LPUSelectors.Remove(index);
                }
            }
        }

        public void SetContingentText(int index, string text)
        {
            ContingentUnit currentUnit;

            if (contingents.TryGetValue(index, out currentUnit))
            {
                //контент
                currentUnit.SetText(text);
            }
        }
        /// <summary>
        /// Same marker logic as SetLpuSelected, but the marker is placed at the column's x.
        /// </summary>
        public void SetContingentSelected(int index, int state)
        {
            //ссылка
            ContingentUnit currentUnit;

            //ищем нужный
            if (contingents.TryGetValue(index, out currentUnit))
            {
                currentUnit.SetState(state);

                if (state == 2 && !ContSelectors.ContainsKey(index))
                {
                    GameObject selector = Instantiate(ContengentSelector) as GameObject;
                    selector.transform.parent = fieldRoot;
                    selector.MoveToLayer(fieldRoot);
                    selector.transform.localPosition = new Vector3((index + 0.5f) * m_elementSize, LPUSelector.transform.localPosition.y, selector.transform.localPosition.z);
                    selector.transform.localScale = new Vector3(m_elementSize * 0.8f, selector.transform.localScale.y, selector.transform.localScale.z);
                    selector.gameObject.SetActive(true);
                    ContSelectors.Add(index, selector);
                }
                else if (ContSelectors.ContainsKey(index))
                {
                    Destroy(ContSelectors[index]);
                    ContSelectors.Remove(index);
                }
            }

        }

        /// <summary>
        /// The five values go to ColorBar in the order green, yellow, red, crimson, gray and are
        /// used there directly as fractions of the 36-unit bar width. Callers therefore pass
        /// shares, not raw counts: 0.5, 0.25, 0.25, 0, 0 gives pieces 18, 9 and 9 wide plus two
        /// hidden zero-width pieces.
        /// </summary>
        public void SetContingentData(int index, float greencount, float yellowcount, float redcount, float crimsoncount, float graycount)
        {

            ContingentUnit currentUnit;

            if (contingents.TryGetValue(index, out currentUnit))
            {
                ColorBarData data = new ColorBarData();
                // The Vector3 converts to the Vector2 field, so only 36 × 9.5 is kept and the 10
                // is dropped.
                data.barSize = new Vector3(36, 9.5f, 10);
                data.colorValues = new Dictionary<int, float>();
                data.colorValues.Add(0, greencount);
                data.colorValues.Add(1, yellowcount);
                data.colorValues.Add(2, redcount);
                data.colorValues.Add(3, crimsoncount);
                data.colorValues.Add(4, graycount);

                data.colorMaterials = new Dictionary<int, Material>();
                // Fresh materials are built on every call, and ColorBar copies each one again for
                // its piece.
                data.colorMaterials.Add(0, new Material(Shader.Find("Transparent/Diffuse")));
                data.colorMaterials[0].color = Color.green;
                data.colorMaterials.Add(1, new Material(Shader.Find("Transparent/Diffuse")));
                data.colorMaterials[1].color = Color.yellow;
                data.colorMaterials.Add(2, new Material(Shader.Find("Transparent/Diffuse")));
                data.colorMaterials[2].color = Color.red;
                data.colorMaterials.Add(3, new Material(Shader.Find("Transparent/Diffuse")));
                data.colorMaterials[3].color = new Color(0.85f, 0.08f, 0.24f); // crimson color
                data.colorMaterials.Add(4, new Material(Shader.Find("Transparent/Diffuse")));
                data.colorMaterials[4].color = Color.gray;
                currentUnit.SetColorBarValues(data);

            }
        }

        /// <summary>
        /// Returns false before the first RecreateLaunchpad, for keys outside the grid, or when the
        /// stored BoxUnit equals null; Unity's overloaded equality makes that last test also true
        /// for a destroyed object.
        /// </summary>
        public bool CheckBoxRange(int indexlpu, int indexcontingent)
        {
            if (boxes == null)
            {
                return false;
            }
            if (!boxes.ContainsKey(indexlpu))
            {
                return false;
            }

            if (!boxes[indexlpu].ContainsKey(indexcontingent))
            {
                return false;
            }

            if (boxes[indexlpu][indexcontingent] == null)
            {
                return false;
            }

            return true;
        }

        public void SetBoxSelected(int indexlpu, int indexcontingent, int state)
        {
            if (!CheckBoxRange(indexlpu, indexcontingent))
            {
                return;
            }
            boxes[indexlpu][indexcontingent].SetSelected(state);
        }

        public void SetBoxContentVisible(int indexlpu, int indexcontingent, bool visible)
        {
            if (!CheckBoxRange(indexlpu, indexcontingent))
            {
                return;
            }
            boxes[indexlpu][indexcontingent].SetContentVisible(visible);
        }

        public void SetBoxData(int indexlpu, int indexcontingent, int type)
        {
            // Uses figure 0 and colour index 0.
            SetBoxData(indexlpu, indexcontingent, type, 0,0);
        }

        public void SetBoxData(int indexlpu, int indexcontingent, int type, int figure, int colorindex)
        {
            if (!CheckBoxRange(indexlpu, indexcontingent))
            {
                return;
            }
            boxes[indexlpu][indexcontingent].SetData(type, figure, colorindex);
        }

        public void SetPanelVisible(bool visible)
        {
        }
        
        void Update()
        {

        }          

        /// <summary>
        /// Drops indices at or above the grid size, as well as clicks when no callback is set;
        /// negative indices are not checked.
        /// </summary>
        public void OnContingentClick(int index)
        {
            if (index >= m_elementCount)
            {
                return;
            }

            if (onContingentSelect == null)
            {
                return;
            }

            this.onContingentSelect(index);
        }

        /// <summary>
        /// Same filtering as OnContingentClick, forwarding to onLpuSelect.
        /// </summary>
        public void OnLpuClick(int index)
        {
            if (index >= m_elementCount)
            {
                return;
            }

            if (onLpuSelect == null)
            {
                return;
            }

            this.onLpuSelect(index);

        }

        public void OnBoxClick(int x, int y)
        {        
            // The click is dropped only when both x and y are at or above the grid size.
            if (x >= m_elementCount && y >= m_elementCount)
            {
                return;
            }

            if (onBoxSelect == null)
            {
                return;
            }
           
            this.onBoxSelect(x, y);
        }
    }
