namespace DatabaseViewer
{
    using System;
    using DBManagerLib;
    using TurboVUi;

    class ProgramDatabaseBuilder
    {
        [STAThread]
        private static void Main()
        {
            var path = @"X:\";

            // start plus length days lands on the present moment; the builder rounds both down to
            // midnight, so the last partial day is left out.
            int length = 365;
            DateTime start = DateTime.Now.AddDays(-length);
            DateTime end = start.AddDays(length);

            var builder = new SimpleDatabaseBuilder(path, start, end);
            builder.Generate();
        }
    }
}
