namespace Data
{
    /// <summary>
    /// One roster record: a class student (number, name, grade, class) or a registered device
    /// (MAC and the end number of the student who uses it).
    /// </summary>
    public class StudentBean
    {
        private readonly int studentNo;
        private readonly string studentName;
        private readonly string gradeName;
        private readonly string className;
        private readonly string mac;
        private readonly int studentEndNo;

        public StudentBean(int _studentNo, string _studentName, string _gradeName, string _className, string _mac, int _studentEndNo)
        {
            studentNo = _studentNo;
            studentName = _studentName;
            gradeName = _gradeName;
            className = _className;
            mac = _mac;
            studentEndNo = _studentEndNo;
        }

        public int getStudentNo() { return studentNo; }
        public string getStudentName() { return studentName; }
        public string getGradeName() { return gradeName; }
        public string getClassName() { return className; }
        public string getMac() { return mac; }
        public int getStudentEndNo() { return studentEndNo; }
    }
}
