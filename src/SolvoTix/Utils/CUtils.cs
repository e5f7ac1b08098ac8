/*
 * Collects helpers for Unity code: vector math that flattens onto the XZ plane, array and
 * collection conversions, reflection-based component copying, screen resolution filtering,
 * hierarchy search and layer utilities. Alongside them sit small equality and distance comparers,
 * cached vector constants, and CDebugLive, a scene singleton that counts frames and draws an
 * on-screen overlay. The overlay shows FPS, optional heap figures and the latest value logged
 * under each tag. Its shared state is the stack dictionary: static Log writes into the instance's
 * copy and OnGUI reads it on every GUI pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SolvoTix
{
    public static class CUtils
    {
        #region vectors
        /// <summary>
        /// Zeroes only Y on a copy, since Vector3 is a struct passed by value; the caller's vector
        /// is untouched and the horizontal helpers below build on this.
        /// </summary>
        public static Vector3 HorizontalVec3(Vector3 pVec)
        {
            pVec.y = 0;
            return pVec;
        }

        public static float HorizontalDistance(Vector3 pPos1,Vector3 pPos2)
        {
            return Vector3.Distance(
                HorizontalVec3(pPos1),
                HorizontalVec3(pPos2));
        }

        /// <summary>
        /// The result points from pPos1 toward pPos2 on the XZ plane and is not normalized; its
        /// length equals HorizontalDistance.
        /// </summary>
        public static Vector3 HorizontalDir(Vector3 pPos1, Vector3 pPos2)
        {
            return HorizontalVec3(pPos2) - HorizontalVec3(pPos1);
        }

        public static float HorizontalAngle(Vector3 pVec1,Vector3 pVec2)
        {
            return Vector3.Angle(HorizontalVec3(pVec1), HorizontalVec3(pVec2));
        }

        /// <summary>
        /// The setter runs only on an actual change, so SetActive(go, true) on an already active
        /// object does nothing.
        /// </summary>
        public static void SetActive(GameObject pGo, bool pState)
        {
            if (pGo.activeSelf != pState)
            {
                pGo.SetActive(pState);
            }
        }
    
        public static void SetActive(Behaviour pComponent, bool pState)
        {
            if (pComponent.enabled != pState)
            {
                pComponent.enabled = pState;
            }
        }

        /// <summary>
        /// Unclamped linear step on Y only: y 0, target 10, pTime 0.25 gives 2.5; a pTime above 1
        /// overshoots the target.
        /// </summary>
        public static Vector3 VerticalLerp(Vector3 pVec1, float pVerticalTarget, float pTime)
        {
            pVec1.y = pVec1.y + (pVerticalTarget - pVec1.y) * pTime;
            return pVec1;
        }
        
        
        #endregion
    
        #region Array

        /// <summary>
        /// Array.Copy throws if pIndex plus pLength runs past the end of pData, so callers must
        /// keep the range inside the source.
        /// </summary>
        public static T[] SubArray<T>(this T[] pData, int pIndex, int pLength)
        {
            T[] result = new T[pLength];
            Array.Copy(pData, pIndex, result, 0, pLength);
            return result;
        }
        #endregion
    
        #region components

        /// <summary>
        /// fce pro kopirovani komponenty (na jiný GO
        /// </summary>
        /// <param name="pOriginal"></param>
        /// <param name="pDestination"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T CopyComponent<T>(T pOriginal, GameObject pDestination) where T : Component
        {
            // Uses the runtime type, not T, so a subclass instance copies its own public members
            // and the destination receives a component of the same concrete type.
            Type type = pOriginal.GetType();
            // An existing component of that type is reused and overwritten; a new one is added
            // only when none exists.
            var dst = pDestination.GetComponent(type) as T;
            if (!dst)
            {
                dst = pDestination.AddComponent(type) as T;
            }

            // GetFields with no flags returns public fields only, static ones included, hence the
            // skip below; private serialized fields are not copied.
            var fields = type.GetFields();
            foreach (var field in fields)
            {
                if (field.IsStatic)
                {
                    continue;
                }

                field.SetValue(dst, field.GetValue(pOriginal));
            }

            var props = type.GetProperties();
            foreach (var prop in props)
            {
                // Only public properties that can be both read and written are copied; name is
                // skipped so the destination object keeps its own name.
                if (!prop.CanWrite || !prop.CanRead || prop.Name == "name")
                {
                    continue;
                }

                prop.SetValue(dst, prop.GetValue(pOriginal, null), null);
            }

            return dst;
        }
        
        #endregion
        
        /// <summary>
        /// Keeps landscape modes at least 800 pixels wide, one entry per width and height pair.
        /// Example: 1920x1080 at 60 Hz and at 144 Hz give one entry, the first listed, while
        /// 1080x1920 and 640x480 are dropped. Errors are logged and rethrown, so callers still
        /// receive the exception.
        /// </summary>
        public static List<Resolution> GetAvalibleResolutions()
        {
            List<Resolution> result;
            
            try
            {
                result = new List<Resolution>();
                
                var resolutions = Screen.resolutions;
                for (int i = 0; i < resolutions.Length; i++)
                {
                    var curRes = resolutions[i];

                    //filter monitor
                    if(curRes.width <= curRes.height || curRes.width < 800)
                    {
                        continue;
                    }

                    bool isAlready = false;
                    // Linear scan over what has been kept so far; entries that differ only in
                    // refresh rate count as duplicates, and the first occurrence wins.
                    for (int j = 0; j < result.Count; j++)
                    {
                        if (result[j].width == resolutions[i].width &&
                            result[j].height == resolutions[i].height
                        )
                        {
                            isAlready = true;
                            break;
                        }
                    }

                    if (!isAlready)
                    {
                        result.Add(resolutions[i]);
                    }
                }
                
            }
            catch (Exception)
            {
                Debug.LogError("Rozlišení se nepodařilo načíst");
                throw;
            }

            return result;
        }

        /// <summary>
        /// Only the local Z changes; local X and Y are written back unchanged.
        /// </summary>
        public static void SetZRectTransformToZero(RectTransform pTrans)
        {
            var local = pTrans.localPosition;
            local.z = 0;
            pTrans.localPosition = local;
        }

        public static void SetLayerRecursively(GameObject pGo, int pLayerNumber)
        {
            // Passing true includes inactive children, and the returned list also contains pGo's
            // own transform, so the root's layer changes too.
            var children = pGo.GetComponentsInChildren<Transform>(true);

            foreach (var trans in children)
            {
                trans.gameObject.layer = pLayerNumber;
            }
        }

        public static bool IsInLayerMask(int pLayer, int pLayermask) {
            // OR-ing the layer bit into the mask leaves it unchanged only if that bit was already
            // set. Example: layer 3 with mask 8 gives 8|8 == 8, true; with mask 4 it gives 12,
            // false.
            return pLayermask == (pLayermask | (1 << pLayer));
        }


        public static T[] GetEnumValues<T>()
        {
            // Enum.GetValues returns an array whose element type is the enum, so the cast succeeds
            // when T is an enum; for a non-enum type GetValues throws.
            return Enum.GetValues(typeof(T)) as T[] ;
        }
        
        public static int ToInt(this bool pValue)
        {
            return pValue ? 1 : 0;
        }

        public static T[] GetArray<T>(this List<T> pSourceList)
        {
            var result = new T[pSourceList.Count];
            for (int i = 0; i < pSourceList.Count; i++ )
            {
                result[i] = pSourceList[i];
            }
            return result;
        }
        
        /// <summary>
        /// Values are copied in the dictionary's enumeration order and the keys are discarded.
        /// </summary>
        public static T[] GetArray<TK, T>(this Dictionary<TK,T> pSourceDictionary)
        {
            var result = new T[pSourceDictionary.Count];
            int i = 0;
            foreach (var pair in pSourceDictionary)
            {
                result[i] = pair.Value;
                i++;
            }

            return result;
        }
        public static float ZeroSafeDivision(float pX, float pY)
        {
            // A divisor that Mathf.Approximately reports equal to 0 returns 0 instead of an
            // infinity or NaN; for example 5 divided by 0 gives 0.
            if (Mathf.Approximately(pY,0))
            {
                return 0f;
            }

            return pX / pY;
        }
        /// <summary>
        /// Walks up from pObject to the root, prepending each name plus a slash, then cuts the
        /// trailing slash. Example: Root &gt; Panel &gt; Button yields "Root/Panel/Button".
        /// </summary>
        public static string GetGameObjectPath(Transform pObject)
        {
            var path = new StringBuilder();
            do
            {
                path.Insert(0,pObject.name + "/");
                pObject = pObject.parent;
            } while(pObject != null);

            return path.ToString().Substring(0, path.Length - 1);
        }
        public static Transform FindChild(Transform pTrans, string pName)
        {
            if (pTrans)
            {
                // Transform.Find checks direct children or a slash-separated path first, so a
                // shallow match wins over deeper ones.
                var t = pTrans.Find(pName);

                if (t)
                {
                    return t;
                }

                // Depth-first recursion over the children from last to first; the first match in
                // that order is returned, and null when nothing matches or pTrans is null.
                int i = pTrans.childCount;
                while (i-- > 0)
                {
                    var trans = FindChild(pTrans.GetChild(i), pName);
                    if (trans != null)
                    {
                        return trans;    
                    }                                                        
                }
            }
    
            return null;
        }

    

    }

    /// <summary>
    /// Count is stored separately from Array.Length and is not checked against it.
    /// </summary>
    public struct SRefArrayResult<T>
    {
        public SRefArrayResult(int pCount, T[] pArray)
        {
            this.Count = pCount;
            this.Array = pArray;
        }
        public int Count;
        public T[] Array;
    }

    public class ULongDictionaryComparer : IEqualityComparer<ulong>
    {
        public bool Equals(ulong pX, ulong pY)
        {
            return pX == pY;
        }

        public int GetHashCode(ulong pObj)
        {
            // The cast keeps only the low 32 bits, so values that differ only in the high bits
            // share a hash; Equals still tells them apart.
            return (int)pObj;
        }
    }

    public class IntDictionaryComparer : IEqualityComparer<int>
    {
        public bool Equals(int pX, int pY)
        {
            return pX == pY;
        }

        public int GetHashCode(int pObj)
        {
            return pObj;
        }
    }

    public class StringDictionaryComparer : IEqualityComparer<string>
    {
        public bool Equals(string pX, string pY)
        {
            return pX == pY;
        }

        public int GetHashCode(string pObj)
        {
            // Calling this on a null string throws.
            return pObj.GetHashCode();
        }
    }

    public class ObjectDistanceComparer : IComparer<RaycastHit>
    {
        /// <summary>
        /// Stays at the world origin until Init is called, so Init must come before any sort that
        /// uses this comparer.
        /// </summary>
        private Vector3 referencePosition;

        public void Init(Vector3 pReference)
        {
            this.referencePosition = pReference;
        }
        public int Compare(RaycastHit pX, RaycastHit pY)
        {
            // Squared distances keep the same order as true distances without a square root;
            // nearer hits compare as smaller, so an ascending sort puts them first.
            float distanceX = Vector3.SqrMagnitude(pX.point - this.referencePosition);
            float distanceY = Vector3.SqrMagnitude(pY.point - this.referencePosition);

            int result;
            if (distanceX > distanceY)
            {
                result = 1;
            }
            else if (distanceX < distanceY)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }

            return result;
        }
    }

    public static class TransformUtils
    {
        /// <summary>
        /// Captures world and local values at call time; parent is kept as a reference, so later
        /// changes to that parent object show through it.
        /// </summary>
        public static TransformData Clone(this Transform transform)
        {
            return new TransformData {
                position = transform.position,
                localPosition = transform.localPosition,
                rotation = transform.rotation,
                localRotation = transform.localRotation,
                localScale = transform.localScale,
                parent = transform.parent
            };
        }
    }

    public static class RectTransformUtils
    {
        /// <summary>
        /// Anchors are set before the offsets because the offsets are measured from the anchors;
        /// anchors spanning the parent with zero offsets make the rect cover the parent.
        /// </summary>
        public static void Stretch(this RectTransform pTrans)
        {
            pTrans.anchorMin = CVector2.zero;
            pTrans.anchorMax = CVector2.one;
            
            pTrans.offsetMin = CVector2.zero;
            pTrans.offsetMax = CVector2.zero;
        }
    }

    public static class CVector3
    {
        #region static variables

        /// <summary>
        /// Cached readonly copies of Unity's constants; half has no Unity counterpart.
        /// </summary>
        public static readonly Vector3 zero = Vector3.zero;
        public static readonly Vector3 one = Vector3.one;
        public static readonly Vector3 right = Vector3.right;
        public static readonly Vector3 left = Vector3.left;
        public static readonly Vector3 up = Vector3.up;
        public static readonly Vector3 down = Vector3.down;
        public static readonly Vector3 back = Vector3.back;
        public static readonly Vector3 forward = Vector3.forward;
        public static readonly Vector3 half = new Vector3(0.5f, 0.5f, 0.5f);
        #endregion
        

        #region public extension functions
        /// <summary>
        /// rounds up vector
        /// </summary>
        /// <returns></returns>
        public static Vector3 Ceil(this Vector3 pVec)
        {
            return new Vector3(
                (float)Math.Ceiling(pVec.x),
                (float)Math.Ceiling(pVec.y),
                (float)Math.Ceiling(pVec.z));
        }
        
        public static Vector3 Floor(this Vector3 pVec)
        {
            return new Vector3(
                (float)Math.Floor(pVec.x),
                (float)Math.Floor(pVec.y),
                (float)Math.Floor(pVec.z));
        }
        
        /// <summary>
        /// Math.Round rounds halves to even by default: 2.5 becomes 2, 3.5 becomes 4 and 0.5
        /// becomes 0.
        /// </summary>
        public static Vector3 Round(this Vector3 pVec)
        {
            return new Vector3(
                (float)Math.Round(pVec.x),
                (float)Math.Round(pVec.y),
                (float)Math.Round(pVec.z));
        }
        
        #endregion


        #region public statics

        public static float Distance3D(Vector3 a, Vector3 b)
        {
            float xDiff = a.x - b.x;
            float yDiff = a.y - b.y;
            float zDiff = a.z - b.z;
            return (float)Math.Sqrt(xDiff * xDiff + yDiff * yDiff + zDiff * zDiff);
        }

        /// <summary>
        /// Ignores Y like HorizontalDistance but works directly from the X and Z differences.
        /// </summary>
        public static float Distance2D(Vector3 a, Vector3 b)
        {
            float xDiff = a.x - b.x;
            float zDiff = a.z - b.z;
            return (float)Math.Sqrt(xDiff * xDiff + zDiff * zDiff);
        }

        public static float Angle3D(Vector3 a, Vector3 b)
        {
            return Vector3.Angle(a,b);
        }

        public static float Angle2D(Vector3 a, Vector3 b)
        {
            // Atan2 of the XZ cross and dot products gives a signed angle in radians; the constant
            // converts it to degrees and Abs drops the sign, so results lie in 0..180. Example: a
            // (1,0,0) and b (0,0,1) give atan2(1, 0), which is 90.
            return Math.Abs((float)(Math.Atan2((a.x * b.z) - (b.x * a.z), (a.x * b.x) + (a.z * b.z)) * 57.29577951308232d));
            
        }

        #endregion
    }
    public static class CQuaternion
    {

        #region static variables
        public static readonly Quaternion identity = Quaternion.identity;
        #endregion

    }
    
    
    
    [CSingleton(dontDestroyOnLoad:false)]
    public class CDebugLive : CSingleton<CDebugLive>
    {

        #region variables

     

        [Tooltip("velikost písma")]
        [SerializeField]
        private float fontSize = 4f;
    
        /// <summary>
        /// pozice debugovacího okna
        /// </summary>
        [Tooltip("pozice debugovacího okna")]
        [Range(0,1f)]
        [SerializeField]
        private float debugPosition;
    
    
        [Range(0,1f)]
        [SerializeField]
        [Tooltip("odsazení od okraje")]
        private float debugMarginTop;
    
    
        [SerializeField]
        [Tooltip("zda je má debuger vykreslovat")]
        public bool enableDraw = true;

        [SerializeField]
        [Tooltip("UTF-8 font (nutné pro android)")]
        private Font customFont;

        [SerializeField]
        [Tooltip("zda je má debuger vykreslovat")]
        public bool drawPerformanceStats;

        /// <summary>
        /// Frames counted by Update since the last HandleFPS call.
        /// </summary>
        private int frames;



    
        private float fps;

        private GUIStyle fpsCounterStyle;

        private GUIStyle logStyle;
        /// <summary>
        /// Holds the latest message per tag; Log overwrites an existing tag instead of adding
        /// another line.
        /// </summary>
        private Dictionary<string, string> stack = new Dictionary<string, string>();
        #endregion

        #region public functions
        public bool EnableDraw
        {
            get
            {
                return this.enableDraw;
            }
            set
            {
                this.enableDraw = value;
            }
        }

        public bool DrawPerformanceStats
        {
            get { return this.drawPerformanceStats; }
            set { this.drawPerformanceStats = value; }
        }
        #endregion

    
        #region GUI

        protected override void Init()
        {
            // The styles are built once here, so later changes to fontSize or customFont do not
            // affect them.
            this.InitGUIStyle();
            // Registers HandleFPS with the Timer helper; fps then holds the frames that
            // accumulated between its calls.
            this.Timer(HandleFPS, 0f, 1f,true);
        }

        /// <summary>
        /// inicializuje styl GUI
        /// </summary>
        private void InitGUIStyle()
        {
            fpsCounterStyle = new GUIStyle()
            {
                font = this.customFont,
                fontSize = this.UpdateResolution(this.fontSize * 1.1f), 
                fontStyle = FontStyle.Bold,
                normal = {textColor = Color.white}
            };
        
            this.logStyle = new GUIStyle()
            {
                font = this.customFont,
                fontSize = this.UpdateResolution(this.fontSize), 
                normal = {textColor = Color.white}
            };
        }
    
    
        /// <summary>
        /// posčítá kolik bylo snímků
        /// </summary>       
        private void Update()
        {
            this.frames++;
        }

        private int UpdateResolution(float pSize)
        {
            float dpi;
            float inch = 25.4f;
        
            // Reapplies the current width, height and fullscreen mode through SetResolution before
            // Screen.dpi is read.
            Screen.SetResolution( Screen.width, Screen.height, Screen.fullScreen);//update the screen resolution
            if ( Screen.dpi <= 0 ) {

                CDebug.Log("Could not find the dpi of this display.");
                dpi = 300;
            } else {
                dpi = Screen.dpi;
            }

            // Treats pSize as millimetres: dpi times size over 25.4 mm per inch gives pixels,
            // truncated. Example at the 300 fallback: the log size 4 gives 47 and the FPS size 4.4
            // gives 51.
            return (int)(dpi * pSize / inch);
        }
        
        
        
       

        /// <summary>
        /// poocitani zobrazu za vterinu
        /// </summary>
        private void HandleFPS()
        {
            // Copies the count and restarts it, so fps is the number of frames since the previous
            // call.
            this.fps = this.frames;
            this.frames = 0;
        }

        private void OnGUI()
        {

            if (!this.enableDraw)
            {
                return;
            }

            // The area starts at the given fractions of the screen and extends to the right and
            // bottom edges. Example: width 1920 with debugPosition 0.25 gives x 480 and width
            // 1440.
            GUILayout.BeginArea(new Rect(
                Screen.width * this.debugPosition,
                Screen.height * this.debugMarginTop ,
                Screen.width * (1f - this.debugPosition),
                Screen.height* (1f - this.debugMarginTop)));
            GUILayout.BeginVertical("box",GUILayout.MaxWidth(1.0f));

            GUILayout.Label("FPS : " + this.fps, fpsCounterStyle);
            GUILayout.Label("Debugger output:" , logStyle);

            if (this.drawPerformanceStats)
            {
                // Byte counts divided by 1000000 in integer arithmetic, so the figures are decimal
                // megabytes rounded down.
                GUILayout.Label("Heap size: " + (UnityEngine.Profiling.Profiler.GetMonoHeapSizeLong() / 1000000));
                GUILayout.Label("Heap size used: " + (UnityEngine.Profiling.Profiler.GetMonoUsedSizeLong() / 1000000));
                GUILayout.Label("Temp alocated: " + (UnityEngine.Profiling.Profiler.GetTotalAllocatedMemoryLong() / 1000000));
            }
            
            
            if (CDebugLive.Instance.stack.Count > 0)
            {
                // Reads the singleton's dictionary rather than this instance's and lists entries
                // in the reverse of the dictionary's enumeration order.
                foreach (var pair in CDebugLive.Instance.stack.Reverse())
                {
                    GUILayout.Label(pair.Key + ": " + pair.Value, logStyle);
                }    
            }



            
            GUILayout.EndVertical();
            GUILayout.EndArea();

        }

        #endregion
        /// <summary>
        /// A static entry point that goes through Instance, so the singleton must be available.
        /// pLog is converted with ToString at call time, so a null pLog throws, and later changes
        /// to the logged object do not appear until it is logged again.
        /// </summary>
        public static void Log(String pTag, System.Object pLog)
        {
            if (CDebugLive.Instance.stack.ContainsKey(pTag))
            {
                CDebugLive.Instance.stack[pTag] = pLog.ToString();
            }
            else
            {
                CDebugLive.Instance.stack.Add(pTag,pLog.ToString());
            }
        }
    }



    
}
