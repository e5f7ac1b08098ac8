/*
 * Holds the key bindings for an input manager: buttons map an int id to one KeyCode, key axes map
 * an id to a positive and negative KeyCode pair, and Unity axes map an id to a named axis,
 * alongside mouse invert and sensitivity. CInputData is the runtime form built on dictionaries.
 * CInputDataSerializer mirrors the same data as arrays of key/value structs, which JsonUtility can
 * write and read, unlike dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    [Serializable]
    public class CInputAxis : ICloneable
    {
        public KeyCode Positive;
        public KeyCode Negative;

        public CInputAxis()
        {
        }

        public object Clone()
        {
            // A shallow copy is enough here because both fields are KeyCode enum values.
            return this.MemberwiseClone();
        }
    }

    public class CInputData : ICloneable
    {
        public Dictionary<int, KeyCode> Buttons = new Dictionary<int, KeyCode>(new IntDictionaryComparer());
        public Dictionary<int, CInputAxis> Axis = new Dictionary<int, CInputAxis>(new IntDictionaryComparer());
        public Dictionary<int, string> UnityAxis = new Dictionary<int, string>(new IntDictionaryComparer());

        public bool MouseInvert;
        public float MouseSensitivity;

        public CInputData()
        {
        }

        public object Clone()
        {
            // MemberwiseClone copies the dictionary references, so each dictionary is replaced
            // below. Without this, the clone and the original would share and co-edit the same
            // bindings.
            CInputData clone = (CInputData) this.MemberwiseClone();
            clone.Buttons = new Dictionary<int, KeyCode>(this.Buttons, new IntDictionaryComparer());
            clone.Axis = new Dictionary<int, CInputAxis>(new IntDictionaryComparer());
            // Each CInputAxis is cloned because it is a mutable class that ChangeAxis and FlushKey
            // edit in place. A shared instance would let live edits leak into a snapshot.
            foreach (KeyValuePair<int, CInputAxis> pair in this.Axis)
            {
                clone.Axis.Add(pair.Key, (CInputAxis) pair.Value.Clone());
            }

            clone.UnityAxis = new Dictionary<int, string>(this.UnityAxis, new IntDictionaryComparer());
            return clone;
        }
    }

    [Serializable]
    public class CInputDataSerializer
    {
        [Serializable]
        public struct SButtonSerializer
        {
            public int Key;
            public KeyCode Value;
        }

        [Serializable]
        public struct SAxisSerializer
        {
            public int Key;
            public CInputAxis Value;
        }

        [Serializable]
        public struct SUnityAxisSerializer
        {
            public int Key;
            public string Value;
        }

        public bool MouseInvert;
        public float MouseSensitivity;

        public SButtonSerializer[] Buttons;
        public SAxisSerializer[] Axis;
        public SUnityAxisSerializer[] UnityAxis;

        public CInputDataSerializer()
        {
        }
    }
}
