/*
 * Wraps a JSONObject tree and gives typed methods that store Unity values under named fields and
 * read them back. Scalars go straight into a field. Vectors, quaternions and pose sets become
 * nested objects with fixed component keys. Arrays become objects keyed "0", "1", … plus a
 * "Length" entry, which the readers use to size the result. Setters check the tree first and
 * quietly do nothing when it tests false; getters by name first call CheckData, and a missing name
 * is logged to the Unity console and then thrown. Each reader must use exactly the key spelling of
 * its setter, so the two sides change together.
 */
using System;
using UnityEngine;

namespace OBRORIO
{
    public class OBRORIO_Data
    {
        /// <summary>
        /// The tree every method reads and writes. It can be null when built from, or set to, a
        /// null JSONObject; then Lenght returns -1, the typed setters skip and the named getters
        /// throw.
        /// </summary>
        private JSONObject Data;

        /// <summary>
        /// Starts with an empty tree, so the setters have something to write into.
        /// </summary>
        public OBRORIO_Data()
        {
            Data = new JSONObject();
        }
        /// <summary>
        /// Wraps the given tree as it is (a received message's parameter); null gives a wrapper
        /// with no tree.
        /// </summary>
        public OBRORIO_Data(JSONObject _data)
        {
            Data = _data;
        }
        /// <summary>
        /// An empty tree holding _data under _name.
        /// </summary>
        public OBRORIO_Data(string _name, OBRORIO_Data _data) : this()
        {
            SetData(_name, _data);
        }
        /// <summary>
        /// Counts the top-level entries, with -1 for "no tree" so callers can tell it apart from an
        /// empty tree (0). CheckIsNull treats both cases as empty.
        /// </summary>
        public int Lenght
        {
            get
            {
                if (Data == null)
                    return -1;
                return Data.Count;
            }
        }
        /// <summary>
        /// Serializes the whole tree on each call and counts the bytes of that text in the
        /// platform's default encoding, so the figure for non-ASCII text can differ between
        /// runtimes. With no tree it counts an empty string and returns 0.
        /// </summary>
        public int DataByeSize
        {
            get
            {
                string data = Data != null ? Data.ToString() : "";
                return System.Text.Encoding.Default.GetByteCount(data);
            }
        }


        /// <summary>
        /// Replaces the whole tree. Passing null leaves a wrapper whose typed setters skip and
        /// whose named getters throw.
        /// </summary>
        public void SetData(JSONObject _data)
        {
            Data = _data;
        }
        /// <summary>
        /// Takes the other wrapper's tree reference, so both wrappers then read and write one and
        /// the same tree. A null _data throws NullReferenceException before anything changes.
        /// </summary>
        public void SetData(OBRORIO_Data _data)
        {
            Data = _data.Data;
        }
        /// <summary>
        /// Nests the other wrapper's tree under _Name. There is no tree check here, unlike in the
        /// typed setters, so on a wrapper with no tree this throws NullReferenceException instead
        /// of skipping.
        /// </summary>
        public void SetData(string _Name, OBRORIO_Data _data)
        {
            Data.SetField(_Name, _data.Data);
        }



        /// <summary>
        /// Returns the tree reference itself, which can be null.
        /// </summary>
        public JSONObject GetData()
        {
            return Data;
        }
        public OBRORIO_Data GetData(string _name)
        {
            OBRORIO_Data data = new OBRORIO_Data();
            // CheckData also fails when there is no tree, so this one throw covers both a missing
            // tree and a missing name.
            if (!CheckData(_name))
            {
                // Logging before throwing puts the error in the Unity console even when a caller
                // catches the exception. Every getter by name repeats this pair.
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            // The empty tree that the constructor gave the new wrapper is replaced here, so the
            // result holds only the found field's node.
            data.SetData(Data.GetField(_name));
            return data;
        }

        public bool CheckData(string _name)
        {
            // The bool test on Data comes first and short-circuits, so HasField is never called on
            // a missing tree and the answer is then false.
            return Data && Data.HasField(_name);
        }
        /// <summary>
        /// True when there is no tree or when the tree has no top-level entries.
        /// </summary>
        public bool CheckIsNull()
        {
            if (Data == null)
                return true;
            if (Data.Count <= 0)
                return true;
            return false;
        }

        /// <summary>
        /// Stores {"x","y","z"} under _name. It reads back with GetVector3(string) or Get3Flaot.
        /// </summary>
        public void SetVector3(string _name, UnityEngine.Vector3 _data)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                _JS.SetField("x", _data.x);
                _JS.SetField("y", _data.y);
                _JS.SetField("z", _data.z);
                Data.SetField(_name, _JS);
            }
        }
        /// <summary>
        /// Layout shared by all the array setters. For example, two vectors a and b become
        /// {"0":{x,y,z},"1":{x,y,z},"Length":2}. An empty array still writes "Length":0.
        /// </summary>
        public void SetVector3(string _name, UnityEngine.Vector3[] _data)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                for (int i = 0; i < _data.Length; i++)
                {
                    JSONObject item = new JSONObject();
                    item.SetField("x", _data[i].x);
                    item.SetField("y", _data[i].y);
                    item.SetField("z", _data[i].z);
                    _JS.SetField(i.ToString(), item);
                }
                // The readers size their result from this entry rather than by counting keys, so
                // it has to be present alongside the numbered items.
                _JS.SetField("Length", _data.Length);
                Data.SetField(_name, _JS);
            }
        }
        /// <summary>
        /// Writes the same {"x","y","z"} shape as SetVector3(string, Vector3), so either getter can
        /// read it.
        /// </summary>
        public void SetVector3(string _name, float _x, float _y, float _z)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                _JS.SetField("x", _x);
                _JS.SetField("y", _y);
                _JS.SetField("z", _z);
                Data.SetField(_name, _JS);
            }
        }
        /// <summary>
        /// Writes a pose under the keys px, py, pz, erx, eya, eza. The two-ref Get_Vector3 reads
        /// these exact spellings, and any rename must happen on both sides.
        /// </summary>
        public void SetVector3(string _name, UnityEngine.Vector3 _pos, UnityEngine.Vector3 _eulerAngles)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                _JS.SetField("px", _pos.x);
                _JS.SetField("py", _pos.y);
                _JS.SetField("pz", _pos.z);
                _JS.SetField("erx", _eulerAngles.x);
                _JS.SetField("eya", _eulerAngles.y);
                _JS.SetField("eza", _eulerAngles.z);
                Data.SetField(_name, _JS);
            }
        }
        /// <summary>
        /// Adds s_x, s_y and s_z to the pose keys. A record written here can also be read by the
        /// two-ref Get_Vector3, which takes only position and rotation.
        /// </summary>
        public void SetVector3(string _name, UnityEngine.Vector3 _pos, UnityEngine.Vector3 _eulerAngles, UnityEngine.Vector3 _scale)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                _JS.SetField("px", _pos.x);
                _JS.SetField("py", _pos.y);
                _JS.SetField("pz", _pos.z);
                _JS.SetField("erx", _eulerAngles.x);
                _JS.SetField("eya", _eulerAngles.y);
                _JS.SetField("eza", _eulerAngles.z);
                _JS.SetField("s_x", _scale.x);
                _JS.SetField("s_y", _scale.y);
                _JS.SetField("s_z", _scale.z);
                Data.SetField(_name, _JS);
            }
        }

        /// <summary>
        /// Reads in the same way as GetVector3(string); both suit fields written by
        /// SetVector3(string, Vector3) or SetVector3(string, x, y, z).
        /// </summary>
        public Vector3 Get3Flaot(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            float x = field.GetField("x").f;
            float y = field.GetField("y").f;
            float z = field.GetField("z").f;
            return new Vector3(x, y, z);
        }
        public Vector3 GetVector3(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            float x = field.GetField("x").f;
            float y = field.GetField("y").f;
            float z = field.GetField("z").f;
            return new Vector3(x, y, z);
        }
        public Vector3[] GetVector3Array(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            JSONObject item = new JSONObject();
            // A "Length" of 0 or less returns null, not an empty array. So an empty array written
            // by SetVector3 comes back as null, and callers must check for it.
            if (field.GetField("Length").i <= 0)
                return null;
            Vector3[] vectors = new Vector3[field.GetField("Length").i];
            for (int i = 0; i < vectors.Length; i++)
            {
                item = field.GetField(i.ToString());
                // The components can be assigned through vectors[i] because an array element is a
                // variable, so the struct inside the array changes in place.
                vectors[i].x = item.GetField("x").f;
                vectors[i].y = item.GetField("y").f;
                vectors[i].z = item.GetField("z").f;
            }
            return vectors;
        }

        /// <summary>
        /// Writes into the caller's variables through ref. When the name is missing it throws
        /// before any of them change. The key names match the two-vector SetVector3 overload.
        /// </summary>
        public void Get_Vector3(string _name, ref Vector3 _pos, ref Vector3 _eulerAngles)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            _pos.x = field.GetField("px").f;
            _pos.y = field.GetField("py").f;
            _pos.z = field.GetField("pz").f;
            _eulerAngles.x = field.GetField("erx").f;
            _eulerAngles.y = field.GetField("eya").f;
            _eulerAngles.z = field.GetField("eza").f;
        }
        /// <summary>
        /// Reads all nine pose keys written by the three-vector SetVector3 overload.
        /// </summary>
        public void Get_Vector3(string _name, ref Vector3 _pos, ref Vector3 _eulerAngles, ref Vector3 _scale)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            _pos.x = field.GetField("px").f;
            _pos.y = field.GetField("py").f;
            _pos.z = field.GetField("pz").f;
            _eulerAngles.x = field.GetField("erx").f;
            _eulerAngles.y = field.GetField("eya").f;
            _eulerAngles.z = field.GetField("eza").f;
            _scale.x = field.GetField("s_x").f;
            _scale.y = field.GetField("s_y").f;
            _scale.z = field.GetField("s_z").f;
        }
        /// <summary>
        /// Appends an unnamed [x, y, z] array to the tree itself, so the tree grows as a list. It
        /// pairs with GetVector3(int). For example, calls with (1,2,3) then (4,5,6) make
        /// GetVector3(1) return (4,5,6).
        /// </summary>
        public void SetVector3(Vector3 _data)
        {
            if (Data)
            {
                JSONObject item = new JSONObject();
                item.Add(_data.x);
                item.Add(_data.y);
                item.Add(_data.z);
                Data.Add(item);
            }
        }
        public Vector3 GetVector3(int _index)
        {
            // An element that tests false gives Vector3.zero rather than an exception, unlike the
            // getters by name.
            if (!Data[_index])
            {
                return Vector3.zero;
            }
            JSONObject item = Data[_index];
            // The components are read by position, in the order SetVector3(Vector3) added them.
            float x = item[0].f;
            float y = item[1].f;
            float z = item[2].f;
            return new Vector3(x, y, z);
        }

        public void SetFloat(string _name, float _data)
        {
            if (Data)
            {
                Data.SetField(_name, _data);
            }
        }
        /// <summary>
        /// The field's number is read as a float. A missing name is logged and then thrown after
        /// the if, so the method never returns a default.
        /// </summary>
        public float GetFloat(string _name)
        {
            if (CheckData(_name))
            {
                return Data.GetField(_name).f;
            }
            Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
            throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
        }
        /// <summary>
        /// Uses the same numbered-key layout. For example, {1.5, 2} becomes
        /// {"0":1.5,"1":2,"Length":2}.
        /// </summary>
        public void SetFloat(string _name, float[] _array)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                for (int i = 0; i < _array.Length; i++)
                {
                    _JS.SetField(i.ToString(), _array[i]);
                }
                _JS.SetField("Length", _array.Length);
                Data.SetField(_name, _JS);
            }
        }
        public float[] Get_FloatArray(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            // A length of 0 or less returns null, so an empty float array does not come back as an
            // empty array.
            if (field.GetField("Length").i <= 0)
                return null;
            float[] floats = new float[field.GetField("Length").i];
            for (int i = 0; i < floats.Length; i++)
            {
                // Each index key from "0" to Length-1 is expected to be present, as
                // SetFloat(string, float[]) writes them.
                floats[i] = field.GetField(i.ToString()).f;
            }
            return floats;
        }

        public void SetInt(string _name, int _value)
        {
            if (Data)
            {
                Data.SetField(_name, _value);
            }
        }
        public int GetInt(string _name)
        {
            if (CheckData(_name))
            {
                // The stored number is read through .i and narrowed by the int cast.
                return (int)Data.GetField(_name).i;
            }
            Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
            throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
        }
        /// <summary>
        /// Uses the same numbered-key layout as the float array setter, with "Length" equal to
        /// _array.Length.
        /// </summary>
        public void SetInt(string _name, int[] _array)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                for (int i = 0; i < _array.Length; i++)
                {
                    _JS.SetField(i.ToString(), _array[i]);
                }
                _JS.SetField("Length", _array.Length);
                Data.SetField(_name, _JS);
            }
        }
        public int[] Get_IntArray(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            if (field == null)
                return null;
            if (field.GetField("Length").i <= 0)
                return null;
            // "Length" sets the result's size, and each index key up to Length-1 is then read in
            // order.
            int[] ints = new int[field.GetField("Length").i];
            for (int i = 0; i < ints.Length; i++)
            {
                ints[i] = (int)field.GetField(i.ToString()).i;
            }
            return ints;
        }

        public void SetBool(string _name, bool _value)
        {
            if (Data)
            {
                Data.SetField(_name, _value);
            }
        }
        /// <summary>
        /// Returns the stored flag. A missing name throws rather than returning a fallback value.
        /// </summary>
        public bool GetBool(string _name, bool _bool = true)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            return Data.GetField(_name).b;
        }
        /// <summary>
        /// Writes one bool per index key plus "Length". Get_BoolArray returns null when that length
        /// is 0 or less.
        /// </summary>
        public void SetBool(string _name, bool[] _array)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                for (int i = 0; i < _array.Length; i++)
                {
                    _JS.SetField(i.ToString(), _array[i]);
                }
                _JS.SetField("Length", _array.Length);
                Data.SetField(_name, _JS);
            }
        }
        public bool[] Get_BoolArray(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            if (field == null)
                return null;
            if (field.GetField("Length").i <= 0)
                return null;
            bool[] bools = new bool[field.GetField("Length").i];
            for (int i = 0; i < bools.Length; i++)
            {
                // Each element is read by its index key, counting up from "0" in the order
                // SetBool(string, bool[]) wrote them.
                bools[i] = field.GetField(i.ToString()).b;
            }
            return bools;
        }

        public void SetString(string _name, string _value)
        {
            if (Data)
            {
                Data.SetField(_name, _value);
            }
        }
        /// <summary>
        /// Returns the node's string value. A missing name throws rather than returning null.
        /// </summary>
        public string GetString(string _name, bool _string = false)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            return Data.GetField(_name).str;
        }
        /// <summary>
        /// Uses the same numbered-key layout, with "Length" set last. Get_StringArray rebuilds the
        /// array from it.
        /// </summary>
        public void SetString(string _name, string[] _array)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                for (int i = 0; i < _array.Length; i++)
                {
                    _JS.SetField(i.ToString(), _array[i]);
                }
                _JS.SetField("Length", _array.Length);
                Data.SetField(_name, _JS);
            }
        }
        public string[] Get_StringArray(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            if (field == null)
                return null;
            if (field.GetField("Length").i <= 0)
                return null;
            string[] strings = new string[field.GetField("Length").i];
            for (int i = 0; i < strings.Length; i++)
            {
                // Each element is read by its index key, so the result keeps the written order.
                strings[i] = field.GetField(i.ToString()).str;
            }
            return strings;
        }

        /// <summary>
        /// Stores all four components, including w, under x, y, z and w.
        /// </summary>
        public void SetQuaternion(string _name, Quaternion _data)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                _JS.SetField("x", _data.x);
                _JS.SetField("y", _data.y);
                _JS.SetField("z", _data.z);
                _JS.SetField("w", _data.w);
                Data.SetField(_name, _JS);
            }
        }
        /// <summary>
        /// Same numbered layout as the Vector3 array, with w added to each item.
        /// </summary>
        public void SetQuaternion(string _name, Quaternion[] _data)
        {
            if (Data)
            {
                JSONObject _JS = new JSONObject();
                for (int i = 0; i < _data.Length; i++)
                {
                    JSONObject item = new JSONObject();
                    item.SetField("x", _data[i].x);
                    item.SetField("y", _data[i].y);
                    item.SetField("z", _data[i].z);
                    item.SetField("w", _data[i].w);
                    _JS.SetField(i.ToString(), item);
                }
                _JS.SetField("Length", _data.Length);
                Data.SetField(_name, _JS);
            }
        }

        /// <summary>
        /// Builds the quaternion straight from the four stored numbers, with no renormalizing in
        /// this method.
        /// </summary>
        public UnityEngine.Quaternion Get_Quaternion(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            float x = field.GetField("x").f;
            float y = field.GetField("y").f;
            float z = field.GetField("z").f;
            float w = field.GetField("w").f;
            return new Quaternion(x, y, z, w);
        }
        public UnityEngine.Quaternion[] Get_QuaternionArray(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            JSONObject field = Data.GetField(_name);
            JSONObject item = new JSONObject();
            // A length of 0 or less returns null, as in the other array readers.
            if (field.GetField("Length").i <= 0)
                return null;
            UnityEngine.Quaternion[] quaternions = new Quaternion[field.GetField("Length").i];
            for (int i = 0; i < quaternions.Length; i++)
            {
                item = field.GetField(i.ToString());
                // Each element is filled in place through the array index, one component at a
                // time.
                quaternions[i].x = item.GetField("x").f;
                quaternions[i].y = item.GetField("y").f;
                quaternions[i].z = item.GetField("z").f;
                quaternions[i].w = item.GetField("w").f;
            }
            return quaternions;
        }

        /// <summary>
        /// Stores the given node under _name and does nothing when there is no tree. Get_JS returns
        /// it as the tree holds it.
        /// </summary>
        public void Set_JS(string _name, JSONObject _data)
        {
            if (Data)
            {
                Data.SetField(_name, _data);
            }
        }
        /// <summary>
        /// Returns the field as the tree holds it, without wrapping it in a OBRORIO_Data.
        /// </summary>
        public JSONObject Get_JS(string _name)
        {
            if (!CheckData(_name))
            {
                Debug.LogException(new Exception("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||"));
                throw new ArgumentOutOfRangeException("OBRORIOKernel Exception: || " + "Can't Find your " + _name + " Data!" + " ||");
            }
            return Data.GetField(_name);
        }
    }
}
