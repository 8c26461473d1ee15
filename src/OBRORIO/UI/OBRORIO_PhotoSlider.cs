/*
 * Scrolls a row of grid-layout children sideways, one cell per step. Left and Right move Current
 * up or down one place, then raise OnEffectStart and call StartLoad on the parent photo view. The
 * Current setter clamps the index, stores the old target as the start point, works out a new
 * target x and restarts the progress value. LateUpdate then moves the RectTransform from start to
 * target and raises OnEffectEnd when it arrives. OnInit must run first, because it sets Target,
 * offset, Origin and Count, which every later step reads. UpdateCurrent jumps straight to a named
 * child with no animation.
 */
using System;

using UnityEngine;

using UnityEngine.UI;

using OBRORIO.Attribute;



namespace OBRORIO.UI

{
    /// <summary>

    /// 图集滚动

    /// </summary>

    public class OBRORIO_PhotoSlider : MonoBehaviour

    {

        /// <summary>
        /// Found on this object and cached the first time it is read.
        /// </summary>
        private GridLayoutGroup group;

        public GridLayoutGroup Group

        {

            get

            {

                if (group == null)

                {

                    group = GetComponent<GridLayoutGroup>();

                }

                return group;

            }

        }

        [HideInInspector]
        public 

        RectTransform Target;

        private OBRORIO_UIPhoto uiPhoto;

        /// <summary>
        /// Found among the parents the first time it is read; it stays null if there is none, which
        /// Left and Right check for.
        /// </summary>
        public OBRORIO_UIPhoto UIPhoto 

        { 

            get 

            { 

              if (uiPhoto == null) 

              { 

                   uiPhoto = OBRORIO_Kit.FindParent<OBRORIO_UIPhoto>(gameObject); 

              } 

               return uiPhoto; 

            } 

        }

        private float x;

        /// <summary>
        /// Set to the cell width in OnInit, so each index step moves the row by one cell.
        /// </summary>
        public float offset;//间距偏移
        /// <summary>
        /// LastValue is where the current move starts, targetValue is where it ends, and value is
        /// its 0–1 progress.
        /// </summary>
        public float LastValue;

        public float targetValue;

        [Range(0,1)] 

        public float value;

        [Range(1,10)] 

        public float Speed;//震动频率

        public int Count;

        [OBRORIO_GetSet(nameof(Current))]

        [SerializeField]
        private

        int current;

        public int Current 

        { 

           get
           { 

               return current; 

           }
           
           set
           { 

              SetCurrent(value);
           } 

        }

        /// <summary>
        /// Absolute value of the starting x, taken in OnInit and used as the position of index 0.
        /// </summary>
        public float Origin;

        [HideInInspector]
        public
        bool IsEffect;

        public event Action OnEffectStart;

        public event Action OnEffectEnd;



        /// <summary>

        /// 初始化

        /// </summary>

        public void OnInit()
        {
            // Sets up the row from the starting position, so nothing moves until the first index
            // change.
            Target = GetComponent<RectTransform>();
            offset = Group.cellSize.x;
            x = Target.localPosition.x;

            Origin = Mathf.Abs(x);

            targetValue = x;
            LastValue = x;

            Count = Group.transform.childCount;

        }
        /// <summary>

        /// 更改显示的个数

        /// </summary>

        public void UpdateCount()

        {

            Count = Group.transform.childCount;

        }

        private void LateUpdate()
        {

            if (IsEffect)

            {

                // Unscaled time keeps the animation running while Time.timeScale is 0.
                value += Time.unscaledDeltaTime * Speed;

                if (Target)

                {

                    // Mathf.Lerp clamps its factor, so a value above 1 in the last frame still
                    // lands exactly on the target.
                    x = Mathf.Lerp(LastValue, targetValue, value);

                    Target.localPosition = new Vector3(x, Target.localPosition.y, Target.localPosition.z);

                }

                if (value >= 1)

                {

                    IsEffect = false;

                    if (OnEffectEnd != null)

                    {

                        OnEffectEnd();

                    }

                }

            }

        }

        /// <summary>

        /// 左

        /// </summary>

        public void Left()

        {

            // Left moves to a higher index and stops at the last child; Right moves down and stops
            // at 0.
            if (Current >= Count - 1)

            {

                return;

            }

            int index = Current;

            Current = index + 1;

            if (OnEffectStart != null)

            {

                OnEffectStart();

            }

            if (UIPhoto != null)

            {

                UIPhoto.StartLoad();

            }

        }

        /// <summary>

        /// 右

        /// </summary>

        public void Right()

        {

            if (Current <= 0)

            {

                return;

            }

            int index = Current;

            Current = index - 1;

            if (OnEffectStart != null)

            {

                OnEffectStart();

            }

            if (UIPhoto != null)

            {

                UIPhoto.StartLoad();

            }

        }

        private void SetCurrent(int _value)

        {

            current = _value;

            // Keeps the index in 0..Count-1 before it is used for the position.
            current = Mathf.Clamp(current, 0, Count - 1);

            LastValue = targetValue;

            // For example, with Origin 0 and a 200-wide cell, index 2 gives a target x of -400.
            targetValue = -(Origin + offset * current);

            // Setting value back to 0 restarts the move from LastValue, even if a move was still
            // running.
            value = 0;

            IsEffect = true;

        }

        /// <summary>

        /// 获取正中位置的物体

        /// </summary>

        /// <returns></returns>

        public GameObject FindCurrent()

        {

            // Looks up the child of this transform at index Current.
            Transform _currentT = transform.GetChild(Current);

            if(_currentT != null)

            {

                 return _currentT.gameObject;

            }

            return null;

        }

        /// <summary>
        /// 更新当前信息
        /// </summary>
        /// <param name="_target"></param>
        public void UpdateCurrent(GameObject _target)

        {

            UpdateCount();

            // Resetting to 0 starts a move; a matching child below then replaces it with a jump.
            // If no child matches, the move back to 0 stays. If several match, the last one wins.
            ReSetPos();

            for (int i = 0; i < transform.childCount; i++)

            {

                if (transform.GetChild(i).name.Equals(_target.name))

                {

                    SetStartCurrent(i);

                }

            }

        }

        /// <summary>

        /// 设置当前特效和结束

        /// </summary>

        /// <param name="_current"></param>

        void SetStartCurrent(int _current)

        {

            // Same clamp and target as SetCurrent, but it moves Target at once and turns the
            // animation off, so OnEffectEnd is not raised.
            current = _current;

            current = Mathf.Clamp(current, 0, Count - 1);

            LastValue = targetValue;

            targetValue = -(Origin + offset * current);

            Target.localPosition = new Vector3(targetValue, Target.localPosition.y, Target.localPosition.z);

            IsEffect = false;

        }

        /// <summary>

        /// 重新设置位置

        /// </summary>

        public void ReSetPos()

        {

            Current = 0;

        }

        /// <summary>

        /// 删除全部物体

        /// </summary>

        public void DestroyAll()   

        {

            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every child is reached.
            for(int i = 0;i < Group.transform.childCount;i++)

            {

                Destroy(Group.transform.GetChild(i).gameObject);

                Resources.UnloadUnusedAssets();

            }

            UpdateCount();

        }

    }

}
