// Stands in for the Windows installer host (InstallUtil.exe, or the setup's custom action) that runs
// DBSetup: it hands "/name=value" arguments such as /TargetDir=... to each installer's
// Context.Parameters. Mono's installutil.exe never sets Installer.Context, so DBSetup cannot run there.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace InstallUtil
{
    static class Program
    {
        // InstallUtil.exe /TargetDir=<folder>/ <assembly>
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: InstallUtil.exe [/name=value ...] assembly");
                return 1;
            }
            string assemblyPath = args[args.Length - 1];
            // Mono's InstallContext would keep the '/' in the name and lower-case the value, so the
            // pairs are put into Parameters here.
            InstallContext context = new InstallContext();
            for (int i = 0; i < args.Length - 1; i++)
            {
                string arg = args[i].TrimStart('/', '-');
                int equals = arg.IndexOf('=');
                context.Parameters[arg.Substring(0, equals)] = arg.Substring(equals + 1);
            }
            foreach (Type type in Assembly.LoadFrom(assemblyPath).GetTypes())
            {
                RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (type.IsSubclassOf(typeof(Installer)) && run != null && run.RunInstaller)
                {
                    Installer installer = (Installer)Activator.CreateInstance(type);
                    installer.Context = context;
                    installer.Install(new Hashtable());
                    Console.WriteLine("Installed " + type.FullName);
                }
            }
            return 0;
        }
    }
}
