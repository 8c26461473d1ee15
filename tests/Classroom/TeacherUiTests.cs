using Xunit;

namespace Classroom
{
    public class TeacherUiTests
    {
        private const long KeTangJiLu = 1L << 5;

        /// <summary>
        /// Job 5: the teacher's panels show the class line and counts and the lesson labels from
        /// the settings; with the class-record permission, leaving saves the record, with the
        /// ticked appraisal, as JSON and quits.
        /// </summary>
        [Fact]
        public void TeacherPanelsShowTheClassAndTheRecordIsSavedOnQuit()
        {
            string records = null;
            using Class room = new Class(teacher =>
            {
                teacher.Call("Device.Permissions", KeTangJiLu);
                records = teacher.Get<string>("Device.RecordFolder");
            });
            Assert.True(room.Until(() => room.Teacher.Get<string>("Record.StateText", "OnlineCount").StartsWith("在线人数：1")));
            Assert.Equal("班级：grade  Class：class  ", room.Teacher.Get<string>("Record.StateText", "ClassName"));
            Assert.Equal("离线人数：1    ", room.Teacher.Get<string>("Record.StateText", "OfflineCount"));

            room.Lesson("Lesson1");
            room.Teacher.Call("Record.Open");
            Assert.True(room.Teacher.Get<bool>("Record.RegisterShown"));
            Assert.Equal("教师:teacher", room.Teacher.Get<string>("Record.RegisterText", "TeacherText"));
            Assert.Equal("课程:lesson", room.Teacher.Get<string>("Record.RegisterText", "LessonNameText"));

            room.Teacher.Call("Record.Appraise", "Active");
            room.Teacher.Call("Record.QuitList");
            string saved = room.Teacher.Get<string>("Record.Saved", records);
            Assert.Contains("QuitInfo.txt/QuitInfo.json={\"QuitType\":0}", saved);
            Assert.Contains("\"Appraise_LessonName\":\"lesson\"", saved);
            Assert.Contains("\"Appraise_Teacher\":\"teacher\"", saved);
            Assert.Contains("\"Appraise_ClassName\":\"class\"", saved);
            Assert.Contains("\"Appraise_Title\":\"Active\"", saved);
            Assert.Contains("\"Appraise_BundleIdentifier\":\"ChemLab\"", saved);
            Assert.True(room.Teacher.Get<bool>("Device.QuitRequested"));
        }

        /// <summary>
        /// Without the class-record permission the record panel offers only the quit button.
        /// </summary>
        [Fact]
        public void WithoutTheRecordPermissionOnlyQuitIsOffered()
        {
            using Class room = new Class(teacher => teacher.Call("Device.Permissions", 1L << 1));
            room.Teacher.Call("Record.Open");
            Assert.False(room.Teacher.Get<bool>("Record.RegisterShown"));
            Assert.True(room.Teacher.Get<bool>("Record.QuitOnlyShown"));
        }
    }
}
