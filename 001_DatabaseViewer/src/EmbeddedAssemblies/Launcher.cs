/*
 * Starts the application through a launcher that first hooks assembly resolution, so dependencies
 * stored as resources inside this assembly can be loaded from memory. When the runtime cannot find
 * an assembly, the resolver derives a resource name from a hash of the requested short name, loads
 * that resource's bytes as an assembly and caches it by short name for later requests. The file
 * also holds a helper that fills static delegate fields from metadata tokens, and a hook class
 * with empty bodies.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;

internal class Launcher
{
    /// <summary>
    /// Registers the resolver as soon as the type is initialized, before Main's body runs. Main's
    /// own call then finds the flag set and does nothing.
    /// </summary>
    static Launcher()
    {
        EmbeddedAssemblies.EmbeddedAssemblyResolver.Initialize();
    }

    [STAThread]
    private static void Main()
    {
        EmbeddedAssemblies.EmbeddedAssemblyResolver.Initialize();
        DatabaseViewer.Program.Main();
    }
}

namespace EmbeddedAssemblies
{
    internal class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// Assemblies already loaded, keyed by short name; the table is created on the first
        /// resolve request.
        /// </summary>
        private Hashtable loadedAssemblies;
        /// <summary>
        /// Static, so repeated Initialize calls, as Launcher makes, add no second handler.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// The event subscription keeps this instance alive even though Initialize discards the
        /// reference.
        /// </summary>
        public EmbeddedAssemblyResolver()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += new ResolveEventHandler(this.OnAssemblyResolve);
        }

        internal static void Initialize()
        {
            if (!initialized)
            {
                initialized = true;
                new EmbeddedAssemblyResolver();
            }
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (this.loadedAssemblies == null)
            {
                this.loadedAssemblies = new Hashtable();
            }
            // A load is tried only for short names not yet cached. The answer below always comes
            // from the cache, and a failure leaves null, which tells the runtime this handler has
            // no match.
            if (this.loadedAssemblies[this.GetShortName(args.Name.Trim())] == null)
            {
                try
                {
                    System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = true;
                    System.Security.Cryptography.MD5 md = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    byte[] bytes = Encoding.Unicode.GetBytes(this.GetShortName(args.Name.Trim()));
                    // The resource name is a fixed prefix plus the Base64 MD5 of the short name's
                    // UTF-16 bytes. Version and culture therefore play no part in which resource
                    // is chosen.
                    string name = "b0494a1f-4bd3-" + Convert.ToBase64String(md.ComputeHash(bytes));
                    System.IO.Stream manifestResourceStream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(name);
                    if (manifestResourceStream != null)
                    {
                        try
                        {
                            System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(manifestResourceStream);
                            binaryReader.BaseStream.Position = 0L;
                            // Reads the whole resource into an array sized to its full length
                            // before loading it.
                            byte[] array = new byte[manifestResourceStream.Length];
                            binaryReader.Read(array, 0, array.Length);
                            binaryReader.Close();
                            Assembly assembly = Assembly.Load(array);
                            // Cached under the short name taken from the loaded assembly itself.
                            this.loadedAssemblies.Add(this.GetShortName(assembly.FullName.Trim()), assembly);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            string fullName = "";
            string shortName = "";
            Assembly result = null;
            try
            {
                fullName = args.Name.Trim();
                shortName = this.GetShortName(fullName);
                if (this.loadedAssemblies[shortName] != null)
                {
                    result = (Assembly)this.loadedAssemblies[shortName];
                }
            }
            catch
            {
            }
            return result;
        }

        private string GetShortName(string assemblyName)
        {
            string name = assemblyName.Trim();
            int comma = name.IndexOf(',');
            if (comma >= 0)
            {
                name = name.Substring(0, comma);
            }
            return name;
        }
    }
}

namespace DelegateBinding
{
    internal class DelegateInitializer
    {
        /// <summary>
        /// Set by the static constructor to this assembly's manifest module, which every token
        /// resolution uses.
        /// </summary>
        internal static Module module;

        /// <summary>
        /// Resolves a type from typemdt plus a fixed offset, then uses that type as both the holder
        /// of the fields and the delegate type. Each public field is set statically to a delegate
        /// for the method whose token is the field's token plus another fixed offset. Instance
        /// fields or incompatible methods make CreateDelegate, the cast or SetValue throw, and
        /// nothing here catches it.
        /// </summary>
        internal static void BindDelegates(int typemdt)
        {
            Type type = DelegateInitializer.module.ResolveType(33554432 + typemdt);
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo fieldInfo in fields)
            {
                MethodInfo meth = (MethodInfo)DelegateInitializer.module.ResolveMethod(fieldInfo.MetadataToken + 100663296);
                fieldInfo.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(type, meth));
            }
        }

        public DelegateInitializer()
        {
        }

        static DelegateInitializer()
        {
            DelegateInitializer.module = typeof(DelegateInitializer).Assembly.ManifestModule;
        }

        internal delegate void ObjectAction(object o);
    }
}

namespace RuntimeHooks
{
    internal class NoOpHook
    {
        internal static void Run()
        {
        }

        public NoOpHook()
        {
        }

        static NoOpHook()
        {
        }

        private static bool executed;
    }
}
