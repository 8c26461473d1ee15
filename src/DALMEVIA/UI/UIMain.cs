/*
 * Keeps the UI sprites and the UI data objects built on them, and moves them between image
 * folders, a JSON text file and subscribers. Load clears both tables, fills the sprite table from
 * the base folder and then from the current language's folder, builds UIData objects from the
 * saved JSON, and raises the load event with them. Save raises the save event so subscribers can
 * write into the data table, then serializes it to the same file. Sprites come from disk folders
 * when those can be listed, and from Resources otherwise.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DALMEVIA.Files;
using DALMEVIA.Main;

namespace DALMEVIA.UI
{
    /// <summary>
    /// 对应UIObject 的UI数据
    /// </summary>
    public class UIMain
    {
        private static UIMain ins;
        /// <summary>
        /// 数据实例
        /// </summary>
        public static UIMain Ins
        {
            get
            {
                if(ins == null)
                {
                    return ins = new UIMain();
                }
                return ins;
            }
        }
        /// <summary>
        /// 清楚数据
        /// </summary>
        public static void Empty()
        {
            // Dropping the instance drops both tables and every event subscriber; the next Ins
            // access starts with empty ones.
            ins = null;
        }

        private JSONObject json;
        
        /// <summary>
        /// UIData objects, keyed by the string their Init returns when read from JSON; UIObjects
        /// and event subscribers also receive this dictionary.
        /// </summary>
        private Dictionary<string, UIData> images = new Dictionary<string, UIData>();
        /// <summary>
        /// Sprites keyed by file name with extension, e.g. "Button.png", from either source.
        /// </summary>
        private Dictionary<string, Sprite> imageList = new Dictionary<string, Sprite>();
        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Sprite GetImage(string id)
        {
            // Ids must include the .png extension; a missing id gives null instead of throwing.
            if (imageList.ContainsKey(id))
                return imageList[id];
            return null;
        }
        /// <summary>
        /// 初始化资源
        /// </summary>
        public void Init()
        {
            // Hands the current table to subscribers without reading anything from disk.
            if (load != null)
            {
                load(images);
            }
        }
        /// <summary>
        /// 当系UI路径
        /// </summary>
        public void CreateThisUIPath()
        {
            MyFileSystem.CreateFile(PathData.Ins.ResPath + PathData.Ins.Path_ThisUIBase);
            // Folder names come from the enum's names, matching the lan.ToString() folder that
            // Load reads.
            MyFileSystem.CreateFile(PathData.Ins.ResPath + PathData.Ins.Path_ThisUI + PathData.Bias + LanguageState.Chinese);
            MyFileSystem.CreateFile(PathData.Ins.ResPath + PathData.Ins.Path_ThisUI + PathData.Bias + LanguageState.English);
            MyFileSystem.WriteFile(PathData.Ins.ResPath + PathData.Ins.Path_ThisUI, PathData.Ins.PathTXTName_UI, "", false);
        }
        /// <summary>
        /// 储存数据到资源
        /// </summary>
        /// <param name="objs"></param>
        public void SaveUITxt(UIObject[] objs)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                // Each object writes into the shared data table before the whole table is
                // serialized; unlike Save, no save event is raised.
                objs[i].SaveData(images);
            }
            SaveImageTableData();
        }
        /// <summary>
        /// 从资源载入数据
        /// </summary>
        /// <param name="objs"></param>
        public void LoadUITxt(UIObject[] objs)
        {
            // Load already raises the load event, so subscribers see the data before these objects
            // read it.
            Load();
            for (int i = 0; i < objs.Length; i++)
            {
                objs[i].LoadData(images);
            }
        }
        public void Load()
        {
            // Both tables are cleared, so files loaded again from disk are added afresh.
            images.Clear();
            imageList.Clear();
            // Base images go first so that, in the Resources branch, a language sprite with the
            // same name replaces the base one.
            LoadBaseImage();
            LanguageState lan;
            // The folder of the language in use is loaded, the Chinese one while none is in use.
            if (!System.Enum.TryParse(DALMEVIA.Language.LanguageMain.Ins.GetLanguageName(), out lan)) lan = LanguageState.Chinese;
            LoadImage(lan.ToString());
            // Runs after both image loads since each UIData's Init is given the filled imageList.
            LoadImageTableData();
            if(load != null)
            {
                load(images);
            }            
        }
        public void Save()
        {
            // Subscribers write into the table first, so the file written next holds their
            // changes.
            if(save != null)
            {
                save(images);
            }            
            SaveImageTableData();
        }
        /// <summary>
        /// 载入图片基图片
        /// </summary>
        private void LoadBaseImage()
        {
            LoadPathImage(PathData.Ins.Path_UIBase, PathData.Ins.Path_ThisUIBase);
        }
        private void LoadPathImage(string path, string thisPath)
        {
            // Only a null listing falls back to Resources below; an empty array loads nothing and
            // returns.
            string[] files = MyFileSystem.GetFileAllName(path, true);
            Sprite[] sprites;
            Sprite sprite;
            string str;
            StringBuilder sb = new StringBuilder();
            if (files != null)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    if (MyFileSystem.IsExist(path, files[i]) == false)
                    {
                        continue;
                    }
                    str = files[i];
                    // Sprites are read at 1024 by 1024; the key keeps the extension while the
                    // sprite's own name drops it, e.g. "Button.png" and "Button".
                    sprite = MyFileSystem.ReadSprite(path, str, 1024, 1024);
                    sprite.name = str.Replace(PathData.Ins.DataTypePng, "");
                    // Add throws if the name is already in the table, for example a language image
                    // named like a base image, whereas the Resources branch replaces.
                    imageList.Add(str, sprite);
                }
                return;
            }
            sprites = Resources.LoadAll<Sprite>(thisPath);
            for (int k = 0; k < sprites.Length; k++)
            {
                if(sb.Length > 0)
                {
                    // The builder is reused, so it is emptied before each name is assembled into
                    // the same key form as the disk branch.
                    sb.Remove(0, sb.Length);
                }                    
                sb.Append(sprites[k].name);
                sb.Append(PathData.Ins.DataTypePng);
                if (imageList.ContainsKey(sb.ToString()))
                {
                    imageList[sb.ToString()] = sprites[k];
                    continue;
                }
                imageList.Add(sb.ToString(), sprites[k]);
            }
        }
        /// <summary>
        /// 载入图片
        /// </summary>
        /// <param name="lanName"></param>
        private void LoadImage(string lanName)
        {
            LoadPathImage(PathData.Ins.Path_UI + PathData.Bias + lanName, PathData.Ins.Path_ThisUI+ PathData.Bias + lanName);
        }
        /// <summary>
        /// 载入操作数据
        /// </summary>
        private void LoadImageTableData()
        {
            List<string> keys;
            List<JSONObject> vs;
            UIData uiData;
            string key;
            if (MyFileSystem.IsExist(PathData.Ins.ResPath + PathData.Ins.Path_ThisUI, PathData.Ins.PathTXTName_UI))
            {
                json = new JSONObject(MyFileSystem.ReadFile(PathData.Ins.ResPath + PathData.Ins.Path_ThisUI, PathData.Ins.PathTXTName_UI));
                keys = json.GetField(PathData.Ins.DataName).keys;
                vs = json.GetField(PathData.Ins.DataName).list;
                for (int i = 0; i < keys.Count; i++)
                {
                    // Keys are type names resolved by Type.GetType, so a name without an assembly,
                    // as GetType().ToString() writes it, resolves only for types in the calling
                    // assembly or mscorlib; entry i of keys belongs with entry i of the list.
                    uiData = (UIData)System.Activator.CreateInstance(System.Type.GetType(keys[i]));
                    key = uiData.Init(imageList, vs[i], 0);
                    // A null key from Init marks an entry that could not be built; it is logged
                    // and skipped, while a duplicate key makes Add throw.
                    if (key == null)
                    {
                        Debug.Log("操作数据错误：" + vs[i]);
                        continue;
                    }
                    images.Add(key, uiData);
                }
                return;
            }
            json = new JSONObject();
        }
        /// <summary>
        /// 储存画廊操作数据
        /// </summary>
        private void SaveImageTableData()
        {
            JSONObject data = null,imageData = null;
            string[] keys;
            List<string> values;
            
            json = new JSONObject();
            data = new JSONObject();
            keys = new string[images.Count];
            images.Keys.CopyTo(keys, 0);
            // One values list is shared by every object's Save call, so entries added by one stay
            // visible to the next.
            values = new List<string>();
            for (int i = 0; i < keys.Length; i++)
            {
                if (images.ContainsKey(keys[i]) == false)
                {
                    continue;
                }
                if (images[keys[i]] == null)
                {
                    continue;
                }
                imageData = new JSONObject();
                images[keys[i]].Save(imageData, values);
                // Entries are keyed by type name; the name repeats for each object, and
                // LoadImageTableData reads every entry back.
                data.AddField(images[keys[i]].GetType().ToString(), imageData);
            }
            if(data.Count == -1)
            {
                return;
            }
            json.AddField(PathData.Ins.DataName, data);

            // Saves under the resource UI folder, where LoadImageTableData reads it.
            MyFileSystem.WriteFile(PathData.Ins.ResPath + PathData.Ins.Path_ThisUI, PathData.Ins.PathTXTName_UI, json.ToString(), false);
        }

        /// <summary>
        /// 事件使用，Load
        /// 请勿使用负数加上参数，减去事件
        /// </summary>
        private event LoadData load;
        /// <summary>
        /// 事件使用，Load
        /// 没有异常处理
        /// 请勿使用负数加上参数，减去事件
        /// </summary>
        public void Event_Load(LoadData l)
        {
            // Removing before adding keeps one subscription per delegate, so registering the same
            // handler twice still calls it once per event.
            this.load -= l;
            this.load += l;
        }
        /// <summary>
        /// 事件使用，Save
        /// 请勿使用负数加上参数，减去事件
        /// </summary>
        private event LoadData save;
        /// <summary>
        /// 事件使用，Save
        /// 没有异常处理
        /// 请勿使用负数加上参数，减去事件
        /// </summary>
        public void Event_Save(LoadData s)
        {
            // Same remove-then-add pattern as Event_Load, so a repeated handler runs once per
            // save.
            this.save -= s;
            this.save += s;
        }
    }
}
