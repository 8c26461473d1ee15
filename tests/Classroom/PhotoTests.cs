using Xunit;

namespace Classroom
{
    public class PhotoTests
    {
        /// <summary>
        /// Job 4: with screenshots allowed, a student's shot is listed on the teacher's client
        /// state panel and fetched by the photo panel.
        /// </summary>
        [Fact]
        public void StudentsShotIsListedAndFetchedByTheTeacher()
        {
            using Class room = new Class();
            room.Lesson("Lesson1");
            room.Teacher.Call("Panel.Screenshot", true);
            Assert.True(room.Until(() => room.Student.Get<bool>("Watch.ClientScreenshot")));

            string shot = room.Student.Get<string>("Lesson.Shot");
            Assert.NotNull(shot);
            string name = System.IO.Path.GetFileName(shot);

            room.Teacher.Call("Panel.Select", 1);
            Assert.True(room.Until(() => room.Teacher.Get<string>("Panel.Thumbs") == name));

            room.Teacher.Call("Panel.OpenPhoto");
            Assert.True(room.Until(() => room.Teacher.Get<string>("Panel.PhotoPath") != null));
            Assert.Equal(room.Student.Get<byte[]>("Watch.File", shot),
                room.Teacher.Get<byte[]>("Watch.File", room.Teacher.Get<string>("Panel.PhotoPath")));
        }
    }
}
