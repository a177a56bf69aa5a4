// Runs a test body in a fresh load of the game (its own AssemblyLoadContext), so the engine's objects,
// the statics and the game's singletons start anew, with a data folder of its own.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Sandbox
{
    /// <summary>Runs body (a lambda with no captures) in a new load; data names the data folder, so two
    /// runs on one folder are two starts of the game on one device.</summary>
    public static void Run(Action body, string data = null) { Run(body.Method, null, data); }

    /// <summary>The same for a body that takes the values of a theory's case.</summary>
    public static void Run(Action<string[]> body, params string[] values) { Run(body.Method, new object[] { values }, null); }

    static void Run(MethodInfo method, object[] args, string data)
    {
        bool own = data == null;
        data = data ?? NewFolder();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        try
        {
            Assembly copy = new Context().LoadFromAssemblyPath(method.Module.Assembly.Location);
            MethodBase run = copy.ManifestModule.ResolveMethod(method.MetadataToken);
            run.Invoke(run.IsStatic ? null : Activator.CreateInstance(run.DeclaringType, true), args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            if (own) Directory.Delete(data, true);
        }
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    class Context : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string own = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "Game" || name.Name == "Stubs" || name.Name == "Example" || name.Name == "Game.Tests"
                ? LoadFromAssemblyPath(own) : null;
        }
    }
}
