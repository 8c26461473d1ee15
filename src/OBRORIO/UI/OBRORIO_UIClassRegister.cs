/*
 * Shows the class header of the record panel and holds the evaluation inputs that OBRORIO_UIRecord
 * reads when it saves. Each reference property finds its target on first use and then caches it.
 * The record panel is found by searching upward. The texts, the custom input field and the
 * appraise button are found by OBRORIO_Path child paths. OBRORIO_UIRecord.Refresh calls Refresh,
 * which fills the three texts from UIRecord.UIManager.ServerInfo. OBRORIO_UIClassroomEffect writes
 * StarCount as the star toggles change.
 */
using UnityEngine;
using UnityEngine.UI;
using OBRORIO.Attribute;

namespace OBRORIO.UI
{
    /// <summary>
    /// ClassRegister UI
    /// </summary>

    public class OBRORIO_UIClassRegister : MonoBehaviour
    {
        /// <summary>
        /// 数据交互
        /// </summary>

        [SerializeField][OBRORIO_GetSet("UIRecord")] private OBRORIO_UIRecord uiRecord;
        [SerializeField][OBRORIO_GetSet("UIClassroomEffect")] private OBRORIO_UIClassroomEffect uiClassroomEffect;
        [SerializeField][OBRORIO_GetSet("Teacher")] private Text teacher;
        [SerializeField][OBRORIO_GetSet("ClassName")] private Text className;
        [SerializeField][OBRORIO_GetSet("LessonName")] private Text lessonName;
        /// <summary>
        /// Public and serialized, so it can be set in the Inspector or read and written directly,
        /// bypassing the StarCount property.
        /// </summary>
        [SerializeField] [OBRORIO_GetSet("StarCount")]public int starCount;

        // Custom
        private InputField customAppraise;

        // UIAppraise
        private OBRORIO_UIAppraise uiAppraise;

        public OBRORIO_UIRecord UIRecord
        {
            get
            {
                // Unity's overloaded bool test treats both an unassigned and a destroyed reference
                // as missing, so the lookup runs again after a cached object is destroyed; a value
                // assigned in the Inspector is used as is.
                if (!uiRecord)
                {
                    uiRecord = OBRORIO_Kit.FindParent<OBRORIO_UIRecord>(gameObject);
                }

                return uiRecord;
            }
            set
            {
                uiRecord = value;
            }
        }

        public OBRORIO_UIClassroomEffect UIClassroomEffect
        {
            get
            {
                if (!uiClassroomEffect)
                {
                    // The effect component is looked up by a child path relative to this object,
                    // so it has to sit at OBRORIO_Path.UI_Record_ClassroomEffect below the
                    // register.
                    uiClassroomEffect = OBRORIO_Kit.FindChild<OBRORIO_UIClassroomEffect>(gameObject, OBRORIO_Path.UI_Record_ClassroomEffect);
                }
                return uiClassroomEffect; 
            }
            set
            {
                uiClassroomEffect = value;
            }
        }

        public Text Teacher
        {
            get
            {
                if (!teacher)
                {
                    teacher = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_Record_TeacherText);
                }
                return teacher;
            }
            set
            {
                teacher = value;
            }
        }

        public Text ClassName
        {
            get
            {
                if (!className)
                {
                    className = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_Record_ClassNameText);
                }
                return className;
            }
            set
            {
                className = value;
            }
        }

        public Text LessonName
        {
            get
            {
                if (! lessonName)
                {
                    lessonName = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_Record_LessonNameText);
                }
                return lessonName;
            }
            set
            {
                lessonName = value;
            }
        }

        /// <summary>
        /// Written by OBRORIO_UIClassroomEffect each time the star toggles change, and read when
        /// the evaluation is saved.
        /// </summary>
        public int StarCount
        {
            get
            {
                return starCount;
            }
            set
            {
                if (starCount != value)
                {
                    starCount = value;
                }
            }
        }

        /// <summary>
        /// Unlike the properties above, CustomAppraise and UIAppraise have no setter and no
        /// serialized field, so they always come from the child-path lookup.
        /// </summary>
        public InputField CustomAppraise
        {
            get
            {
                if (customAppraise == null)
                {
                    customAppraise = OBRORIO_Kit.FindChild<InputField>(gameObject, OBRORIO_Path.UI_Record_CustomAppraiseText);
                }
                return customAppraise;
            }
        }

        public OBRORIO_UIAppraise UIAppraise
        {
            get
            {
                if (uiAppraise == null)
                {
                    uiAppraise = OBRORIO_Kit.FindChild<OBRORIO_UIAppraise>(gameObject, OBRORIO_Path.UI_Record_AppraiseButton);
                }
                return uiAppraise;
            }
        }


        public void Refresh()
        {
            // Re-shows the register if OBRORIO_UIRecord hid it in its OnEnable; the check skips
            // SetActive when the object is already active.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            // Each line reaches ServerInfo through UIRecord, so the record panel must be found as
            // a parent. The labels are fixed prefix text joined with server values, and the class
            // line ends with fixed text rather than a value from ServerInfo.
            Teacher.text = "教师:" + UIRecord.UIManager.ServerInfo.TeacherName;
            ClassName.text = "年级:" + UIRecord.UIManager.ServerInfo.GradeName + " 班级:" + UIRecord.UIManager.ServerInfo.ClassName + " 学生数:30";
            LessonName.text = "课程:" + UIRecord.UIManager.ServerInfo.LessonName;
        }
    }
}
