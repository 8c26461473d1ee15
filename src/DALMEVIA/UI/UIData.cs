/*
 * Holds one UI element's layout and sprite reference and moves it between live RectTransform/Image
 * components, its own fields and a flat JSON array. Init reads 21 values in a fixed order and Save
 * appends the same 21 in the same order, so both must change together. SaveRectTransform and
 * SaveImage capture state from components, while LoadRectTransform and LoadImage apply it back.
 * The sprite is found by name in a dictionary the caller supplies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/** ----------------------------------------
 * ToolScripts / UIData
 * ===========================================
 * + UIプレハブのデータ
 * ------------------------------------------ */
namespace DALMEVIA.UI {
    public partial class UIData {
        public string name = "";
        public string spriteName = "";
        public Vector2 size = new Vector2();
        public Vector2 imageSize = new Vector2();
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector3 pos = new Vector3();
        public Vector3 rota = new Vector3();
        public Vector3 scale = Vector3.one;
        public Sprite sprite = null;
        public bool imageLoad = false;

        /// <summary>
        /// The index is a local copy, so a caller reading several elements from one array must
        /// advance by 21 itself, e.g. 0, 21, 42. Returns the name only when the sprite is found;
        /// otherwise it returns null and leaves sprite and imageLoad unchanged.
        /// </summary>
        public string Init(Dictionary<string, Sprite> images, JSONObject json, int index = 0) {
            name = json[index++].str;
            spriteName = json[index++].str;
            // Size is read through the integer accessor, unlike the other values, which are read
            // as floats.
            size.x = (int)json[index++].i;
            size.y = (int)json[index++].i;
            pos.x = json[index++].f; pos.y = json[index++].f; pos.z = json[index++].f;
            imageSize.x = json[index++].f; imageSize.y = json[index++].f;
            anchorMin.x = json[index++].f; anchorMin.y = json[index++].f;
            anchorMax.x = json[index++].f; anchorMax.y = json[index++].f;
            pivot.x = json[index++].f; pivot.y = json[index++].f;
            rota.x = json[index++].f; rota.y = json[index++].f; rota.z = json[index++].f;
            scale.x = json[index++].f; scale.y = json[index++].f; scale.z = json[index++].f;
            // The key must match spriteName exactly, including the ".png" suffix that SaveImage
            // adds.
            if (images.ContainsKey(spriteName)) {
                sprite = images[spriteName];
                imageLoad = true;
                return name;
            }
            return null;
        }
        public void Save(JSONObject json, List<String> imList) {
            json.Add(name);
            json.Add(spriteName);
            // imList collects each sprite name once across all saved elements.
            if (!imList.Contains(spriteName)) {
                imList.Add(spriteName);
            }
            json.Add(size.x);
            json.Add(size.y);
            json.Add(pos.x); json.Add(pos.y); json.Add(pos.z);
            json.Add(imageSize.x); json.Add(imageSize.y);
            json.Add(anchorMin.x); json.Add(anchorMin.y);
            json.Add(anchorMax.x); json.Add(anchorMax.y);
            json.Add(pivot.x); json.Add(pivot.y);
            json.Add(rota.x); json.Add(rota.y); json.Add(rota.z);
            json.Add(scale.x); json.Add(scale.y); json.Add(scale.z);
        }
        /// <summary>再現</summary>
        public void LoadRectTransform(RectTransform rt) {
            rt.anchoredPosition3D = pos;
            rt.sizeDelta = size;
            rt.anchorMin = anchorMin;
            rt.anchorMax = anchorMax;
            rt.pivot = pivot;
            // Sets world rotation, not local rotation, matching what SaveRectTransform reads.
            rt.eulerAngles = rota;
            rt.localScale = scale;
        }
        public void SaveName(string name)
        {
            this.name = name;
        }
        /// <summary>記録</summary>
        public void SaveRectTransform(RectTransform rt) {
            size = rt.sizeDelta;
            scale = rt.localScale;
            pos = rt.anchoredPosition3D;
            anchorMin = rt.anchorMin;
            rota = rt.eulerAngles;
            pivot = rt.pivot;
            anchorMax = rt.anchorMax;
        }
        /// <summary>画像から再現</summary>
        public void LoadImage(Image image) {
            image.sprite = sprite;
        }
        /// <summary>画像から記録</summary>
        public void SaveImage(Image image) {
            // When no sprite is set, spriteName and imageSize keep their previous values.
            if (image.sprite == null) {
                Debug.LogError("見つかりませんーーー" + image.name);
                return;
            }
            imageSize.x = image.sprite.texture.width;
            spriteName = image.sprite.name + ".png";
            imageSize.y = image.sprite.texture.height;
        }
    }
}
