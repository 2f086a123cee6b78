namespace DatabaseViewer
{
    using System;
    using DBManagerLib;
    using TurboVUi;

    class ProgramDatabaseBuilder
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // The archive root: the first argument, X:\ when none is given.
            var path = args.Length > 0 ? args[0] : @"X:\";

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
