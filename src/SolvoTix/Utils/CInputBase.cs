/*
 * Generic base for an input manager. A subclass supplies sensitivity bounds and fills default
 * bindings per category through AddButton, AddAxis and AddUnityAxis. Init loads bindings from
 * Config/Input.json, or rebuilds the defaults and writes them when the file is missing or yields
 * nothing. Key and axis queries map an int id to its KeyCode and ask UnityEngine.Input. Rebinding
 * edits inputData in place, with FlushKey first clearing the key from every other binding.
 * SaveChanges writes the file and snapshots a clone into defaultSettings, and DiscardSettings
 * restores that snapshot, so Init must run before DiscardSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SolvoTix
{
    public abstract class CInputBase<TInputData, TSerializer>
        where TInputData : CInputData, new()
        where TSerializer : CInputDataSerializer, new()
    {
        /// <summary>
        /// Combined with the Config directory in GetPathToConfigFile.
        /// </summary>
        protected const string settingsFileName = "Input.json";

        /// <summary>
        /// Live bindings read by every query. SetupDefaults and DiscardSettings replace the whole
        /// object, and LoadData replaces its dictionaries.
        /// </summary>
        protected TInputData inputData = new TInputData();
        /// <summary>
        /// Snapshot cloned at the end of LoadData and by SaveChanges. It stays null until one of
        /// those runs.
        /// </summary>
        private TInputData defaultSettings;

        protected CInputBase()
        {
        }

        public float MouseSensitivity => this.inputData.MouseSensitivity;
        public bool MouseInvert => this.inputData.MouseInvert;

        public abstract float GetMinSensitivity();
        public abstract float GetMaxSensitivity();

        /// <summary>
        /// Until this runs, inputData is an empty new TInputData, so every key query logs a
        /// missing-id error and returns false.
        /// </summary>
        public void Init()
        {           
            this.LoadData();
        }

        /// <summary>
        /// True if the bound key is held, went down or went up this frame. An unbound id is logged
        /// by HaveBinding and yields false.
        /// </summary>
        public bool GetKeyAny(int pKeyId)
        {
            KeyCode? keyCode = this.HaveBinding(pKeyId);

            if (keyCode != null)
            {
                if (Input.GetKey(keyCode.Value)
                    || Input.GetKeyDown(keyCode.Value)
                    || Input.GetKeyUp(keyCode.Value))
                {
                    return true;
                }
            }

            return false;
        }

        public bool GetKey(int pKeyId)
        {
            KeyCode? keyCode = this.HaveBinding(pKeyId);
            return keyCode != null && Input.GetKey(keyCode.Value);
        }

        public bool GetKeyDown(int pKeyId)
        {
            KeyCode? keyCode = this.HaveBinding(pKeyId);
            return keyCode != null && Input.GetKeyDown(keyCode.Value);
        }

        public bool GetKeyUp(int pKeyId)
        {
            KeyCode? keyCode = this.HaveBinding(pKeyId);
            return keyCode != null && Input.GetKeyUp(keyCode.Value);
        }

        /// <summary>
        /// Key axes are looked up before Unity axes, so an id present in both resolves to the key
        /// pair. The negative key is tested last and overrides the positive: with both held, the
        /// result is -1, not 0.
        /// </summary>
        public float GetAxisRaw(int pAxis)
        {
            CInputAxis inputAxis;
            if (this.inputData.Axis.TryGetValue(pAxis, out inputAxis))
            {
                float axis = 0;
                if (Input.GetKey(this.inputData.Axis[pAxis].Positive))
                {
                    axis = 1;
                }

                if (Input.GetKey(this.inputData.Axis[pAxis].Negative))
                {
                    axis = -1;
                }

                return axis;
            }

            string unityAxis;
            if (this.inputData.UnityAxis.TryGetValue(pAxis, out unityAxis))
            {
                return Input.GetAxisRaw(unityAxis);
            }

            // An id found in neither dictionary logs an error and reads as 0.
            Debug.LogError($"Axis s id {pAxis} není definována v Input Manageru");
            return 0;
        }
        
        /// <summary>
        /// Discards all current bindings and calls the abstract overload once for each EInputType
        /// value, in order Buttons, Axis, UnityAxis. The cast from i works because the enum uses
        /// the default numbering 0, 1, 2. The result is then written to disk.
        /// </summary>
        public void SetupDefaults()
        {
            this.inputData = new TInputData();
            for (int i = 0; i < Enum.GetNames(typeof(EInputType)).Length; i++)
            {
                this.SetupDefaults((EInputType) i);
            }

            this.SaveData();
        }

        protected enum EInputType
        {
            Buttons,
            Axis,
            UnityAxis
        }

        /// <summary>
        /// A subclass fills one category here, typically through AddButton, AddAxis or
        /// AddUnityAxis.
        /// </summary>
        protected abstract void SetupDefaults(EInputType pType);

        public void SaveChanges()
        {
            this.SaveData();
            // The snapshot is taken after writing, so a later DiscardSettings returns to exactly
            // what was saved.
            this.SaveDefaults();
        }

        public void DiscardSettings()
        {
            // The snapshot object itself becomes live. It is then re-cloned so further edits to
            // the live data cannot alter the snapshot.
            this.inputData = this.defaultSettings;
            this.SaveDefaults();
        }

        public void SetMouseInvert(bool pState)
        {
            this.inputData.MouseInvert = pState;
        }

        public void SetMouseSensitivity(float pValue)
        {
            // Clamped to the subclass bounds: with bounds 0.1 and 10, passing 12 stores 10.
            this.inputData.MouseSensitivity = Mathf.Clamp(pValue, this.GetMinSensitivity(), this.GetMaxSensitivity());
        }

        /// <summary>
        /// An unknown id returns default(KeyCode), because TryGetValue sets its out value to the
        /// default. Unlike HaveBinding, nothing is logged.
        /// </summary>
        public KeyCode GetKeyCode(int pKeyId)
        {
            KeyCode keyCode;
            if (this.inputData.Buttons.TryGetValue(pKeyId, out keyCode))
            {
                return keyCode;
            }

            return keyCode;
        }
        
        /// <summary>
        /// pPositive selects which side of the axis pair to return. An unknown axis id gives
        /// default(KeyCode).
        /// </summary>
        public KeyCode GetKeyCode(int pKeyId, bool pPositive)
        {
            CInputAxis axis;
            if (this.inputData.Axis.TryGetValue(pKeyId, out axis))
            {
                return pPositive ? axis.Positive : axis.Negative;
            }

            return default(KeyCode);
        }

        public void ChangeButtonKey(int pButton, KeyCode pKeyCode)
        {
            if (this.inputData.Buttons.ContainsKey(pButton))
            {
                // Flushing must come before the assignment, because flushing afterwards would also
                // clear the new binding. This keeps one key from driving two buttons.
                this.FlushKey(pKeyCode);
                this.inputData.Buttons[pButton] = pKeyCode;
                return;
            }

            // For an unknown id, nothing is changed. The call only logs the missing-id error.
            this.HaveBinding(pButton);
        }

        /// <summary>
        /// A null argument leaves that side unchanged, and the dictionary's CInputAxis is edited
        /// directly. Passing the same key for both sides, ChangeAxis(id, K, K), sets Positive to K.
        /// The second FlushKey(K) then resets Positive to default, so only Negative keeps K.
        /// </summary>
        public void ChangeAxis(int pId, KeyCode? pPositiveKeyCode, KeyCode? pNegativeKeyCode)
        {
            CInputAxis axis;
            if (!this.inputData.Axis.TryGetValue(pId, out axis))
            {
                Debug.LogWarning($"Axis s id {pId} neexistuje");
                return;
            }

            if (pPositiveKeyCode != null)
            {
                this.FlushKey(pPositiveKeyCode.Value);
                axis.Positive = pPositiveKeyCode.Value;
            }

            if (pNegativeKeyCode != null)
            {
                this.FlushKey(pNegativeKeyCode.Value);
                axis.Negative = pNegativeKeyCode.Value;
            }
        }

        /// <summary>
        /// The getter reports true only for Locked, not Confined. The setter hides the cursor when
        /// locking and shows it when unlocking, and skips the lockState write when the mode already
        /// matches.
        /// </summary>
        public bool LockCursor
        {
            get => Cursor.lockState == CursorLockMode.Locked;
            set
            {
                Cursor.visible = !value;
                if (Cursor.lockState == (value ? CursorLockMode.Locked : CursorLockMode.None))
                {
                    return;
                }

                Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None;
            }
        }

        private string GetPathToConfigFile()
        {
            string pathToDir = null;

            // Mobile platforms use persistentDataPath; other platforms use dataPath. The Config
            // directory is created on first use, and any later call creates it again if it has
            // been removed.
            pathToDir = Path.Combine(Application.isMobilePlatform ? Application.persistentDataPath : Application.dataPath, "Config");

            if (!Directory.Exists(pathToDir))
            {
                Directory.CreateDirectory(pathToDir);
            }

            return Path.Combine(pathToDir, CInputBase<TInputData, TSerializer>.settingsFileName);
        }

        private void LoadData()
        {
            string path = this.GetPathToConfigFile();

            if (File.Exists(path))
            {
                string configJson = File.ReadAllText(path);
                // A null result falls back to freshly built defaults, which also overwrite the
                // file.
                TSerializer helper = JsonUtility.FromJson<TSerializer>(configJson);

                if (helper == null)
                {
                    Debug.LogError("Nepodařilo se načíst config");
                    this.SetupDefaults();
                    return;
                }

                // Each dictionary is rebuilt from its array. A key repeated in the JSON makes
                // Dictionary.Add throw ArgumentException.
                this.inputData.Buttons = new Dictionary<int, KeyCode>(new IntDictionaryComparer());
                for (int i = 0; i < helper.Buttons.Length; i++)
                {
                    this.inputData.Buttons.Add(helper.Buttons[i].Key, helper.Buttons[i].Value);
                }

                this.inputData.Axis = new Dictionary<int, CInputAxis>(new IntDictionaryComparer());
                for (int i = 0; i < helper.Axis.Length; i++)
                {
                    // The deserialized CInputAxis objects become the live axes directly.
                    this.inputData.Axis.Add(helper.Axis[i].Key, helper.Axis[i].Value);
                }

                this.inputData.UnityAxis = new Dictionary<int, string>(new IntDictionaryComparer());
                for (int i = 0; i < helper.UnityAxis.Length; i++)
                {
                    this.inputData.UnityAxis.Add(helper.UnityAxis[i].Key, helper.UnityAxis[i].Value);
                }

                // Virtual hook for serializer subclasses with extra fields. An override that skips
                // the base call must copy the mouse settings itself.
                this.LoadAditionalData(helper);
            }
            else
            {
                Debug.LogError("Nepodařilo se najít soubor s configem");
                this.SetupDefaults();
            }

            // Reached from both branches, so a snapshot always exists after loading.
            this.SaveDefaults();
        }

        protected virtual void LoadAditionalData(TSerializer pHelper)
        {
            this.inputData.MouseSensitivity = pHelper.MouseSensitivity;
            this.inputData.MouseInvert = pHelper.MouseInvert;
        }

        private void SaveDefaults()
        {
            // Uses CInputData.Clone, which deep-copies axes, so in-place edits by ChangeAxis and
            // FlushKey leave the snapshot untouched.
            this.defaultSettings = (TInputData) this.inputData.Clone();
        }

        /// <summary>
        /// Each array is sized to its dictionary's count and filled in enumeration order, with a
        /// separate index per array. Axis entries reference the live CInputAxis objects rather than
        /// copies. Subclasses override this to fill extra serializer fields.
        /// </summary>
        protected virtual TSerializer GetCurrentHelper()
        {
            TSerializer helper = new TSerializer
            {
                Buttons = new CInputDataSerializer.SButtonSerializer[this.inputData.Buttons.Count],
                Axis = new CInputDataSerializer.SAxisSerializer[this.inputData.Axis.Count],
                UnityAxis = new CInputDataSerializer.SUnityAxisSerializer[this.inputData.UnityAxis.Count]
            };

            int index = 0;
            foreach (KeyValuePair<int, KeyCode> button in this.inputData.Buttons)
            {
                helper.Buttons[index] = new CInputDataSerializer.SButtonSerializer
                {
                    Key = button.Key,
                    Value = button.Value
                };
                index++;
            }

            index = 0;

            foreach (KeyValuePair<int, CInputAxis> axes in this.inputData.Axis)
            {
                helper.Axis[index] = new CInputDataSerializer.SAxisSerializer
                {
                    Key = axes.Key,
                    Value = axes.Value
                };
                index++;
            }

            index = 0;
            foreach (KeyValuePair<int, string> axis in this.inputData.UnityAxis)
            {
                helper.UnityAxis[index] = new CInputDataSerializer.SUnityAxisSerializer
                {
                    Key = axis.Key,
                    Value = axis.Value,
                };
                index++;
            }
            
            helper.MouseSensitivity = this.inputData.MouseSensitivity;
            helper.MouseInvert = this.inputData.MouseInvert;

            return helper;
        }

        private void SaveData()
        {
            string path = this.GetPathToConfigFile();

            TSerializer helper = this.GetCurrentHelper();

            string json = JsonUtility.ToJson(helper);
            // Replaces the whole file with the current bindings.
            File.WriteAllText(path, json);
        }

        /// <summary>
        /// Shared lookup for the key queries and ChangeButtonKey. An unknown id logs an error and
        /// returns null, which callers treat as not pressed.
        /// </summary>
        private KeyCode? HaveBinding(int pButton)
        {
            KeyCode keyCode;
            if (this.inputData.Buttons.TryGetValue(pButton, out keyCode))
            {
                return keyCode;
            }

            Debug.LogError($"Key s id {pButton} není definován!");
            return null;
        }

        /// <summary>
        /// Meant for SetupDefaults. A repeated id logs an error and keeps the first key.
        /// </summary>
        protected void AddButton(int pid, KeyCode pKeyCode = default(KeyCode))
        {
            if (!this.inputData.Buttons.ContainsKey(pid))
            {
                this.inputData.Buttons.Add(pid, pKeyCode);
            }
            else
            {
                Debug.LogError($"Pokoušíš se znovu vložit button s id {pid} do input manageru");
            }
        }

        /// <summary>
        /// The negative key comes before the positive in the parameter list, the reverse of
        /// CInputAxis field order.
        /// </summary>
        protected void AddAxis(int pAxisId, KeyCode pNegativeKey = default(KeyCode), KeyCode pPositiveKey = default(KeyCode))
        {
            if (!this.inputData.Axis.ContainsKey(pAxisId))
            {
                this.inputData.Axis.Add(pAxisId, new CInputAxis
                {
                    Positive = pPositiveKey,
                    Negative = pNegativeKey
                });
            }
            else
            {
                Debug.LogError($"Pokoušíš se znovu vložit axis s id {pAxisId} do input manageru");
            }
        }

        /// <summary>
        /// A repeated id logs an error and keeps the first axis name.
        /// </summary>
        protected void AddUnityAxis(int pAxisId, string pUnityAxis)
        {
            if (!this.inputData.UnityAxis.ContainsKey(pAxisId))
            {
                this.inputData.UnityAxis.Add(pAxisId, pUnityAxis);
            }
            else
            {
                Debug.LogError($"Pokoušíš se znovu vložit axis s id {pAxisId} do input manageru");
            }
        }

        /// <summary>
        /// Unbinds pKey everywhere by setting it to default(KeyCode): on every button and on both
        /// sides of every key axis. Unity axes are not touched.
        /// </summary>
        private void FlushKey(KeyCode pKey)
        {
            // Keys are copied to a list first, so values can be written through the indexer while
            // looping.
            foreach (int key in new List<int>(this.inputData.Buttons.Keys))
            {
                if (this.inputData.Buttons[key] == pKey)
                {
                    this.inputData.Buttons[key] = default(KeyCode);
                }
            }

            // Only the CInputAxis objects are mutated, not the dictionary itself, so enumerating
            // it directly is fine here.
            foreach (KeyValuePair<int, CInputAxis> pair in this.inputData.Axis)
            {
                if (pair.Value.Negative == pKey)
                {
                    pair.Value.Negative = default(KeyCode);
                }

                if (pair.Value.Positive == pKey)
                {
                    pair.Value.Positive = default(KeyCode);
                }
            }
        }
    }
}
