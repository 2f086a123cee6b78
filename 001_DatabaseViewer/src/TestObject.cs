/*
 * A simple holder with a public name, a private password and two User fields; the constructor
 * leaves user unset.
 */
namespace DatabaseViewer
{
    class TestObject
    {
        public string name;
        private string password;
        private TurboVUi.User user;
        private TurboVUi.User user2;
        public TestObject()
        {
            this.name = "test";
            this.password = "1234";
            this.user2 = TurboVUi.User.CreateUnknownId();
        }
    }
}
