// Stand-in for XLua (namespace XLua), handing on to the MoonSharp interpreter: LuaEnv, LuaTable,
// require from Assets/Resources/<name>.lua.txt, run in the caller's env table. Not XLua's code.
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;

namespace XLua
{
    [AttributeUsage(AttributeTargets.All)]
    public class LuaCallCSharpAttribute : Attribute { }

    public class LuaEnv : IDisposable
    {
        private static bool setUp;
        internal readonly Script script;

        public LuaEnv()
        {
            SetUp();
            script = new Script(CoreModules.Preset_Complete);
            script.Options.DebugPrint = s => UnityEngine.Debug.Log(s);
            script.Globals["require"] = DynValue.NewCallback(Require, "require");
            Global = new LuaTable(this, script.Globals);
        }

        public LuaTable Global { get; }

        public LuaTable NewTable()
        {
            return new LuaTable(this, new Table(script));
        }

        /// <summary>
        /// Returns nothing here, while XLua's DoString returns the chunk's results as an object
        /// array.
        /// </summary>
        public void DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            script.DoString(chunk, env?.table, chunkName);
        }

        // require 'a/b' (or 'a.b') loads Assets/Resources/a/b.lua.txt and runs it with the calling
        // chunk's env table as its globals, each time it is asked for.
        private DynValue Require(ScriptExecutionContext context, CallbackArguments args)
        {
            string name = args.AsType(0, "require", DataType.String, false).String;
            string path = UnityEngine.Application.dataPath + "/Resources/" + name.Replace('.', '/') + ".lua.txt";
            if (!File.Exists(path)) throw new ScriptRuntimeException("module '" + name + "' not found: " + path);
            DynValue module = script.LoadString(File.ReadAllText(path), context.CurrentGlobalEnv ?? script.Globals, name);
            // Nothing is stored in package.loaded, unlike XLua's and standard Lua's require, which
            // keep the module's first result and return it on later calls.
            return DynValue.NewTailCallReq(module, DynValue.NewString(name));
        }

        internal DynValue ToLua(object value)
        {
            if (value is LuaTable t) return DynValue.NewTable(t.table);
            return DynValue.FromObject(script, value);
        }

        internal object FromLua(DynValue value, Type type)
        {
            if (value == null || value.IsNil()) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(LuaTable) && value.Type == DataType.Table) return new LuaTable(this, value.Table);
            if (typeof(Delegate).IsAssignableFrom(type) && value.Type == DataType.Function) return ToDelegate(value.Function, type);
            return value.ToObject(type);
        }

        // Once: C# objects are usable from Lua, and Lua functions can be given to C# members that take
        // the game's or the engine's delegates.
        private static void SetUp()
        {
            if (setUp) return;
            setUp = true;
            // MoonSharp takes the UnityEngine stand-in for Unity and prints a harmless loader error
            // to standard output while it sets up; keep the output clean.
            TextWriter stdout = Console.Out;
            Console.SetOut(TextWriter.Null);
            try { RuntimeHelpers.RunClassConstructor(typeof(Script).TypeHandle); }
            finally { Console.SetOut(stdout); }
            UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
            var types = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name == "Stubs" || a.GetName().Name == "Game")
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(Delegate).IsAssignableFrom(t) && !t.ContainsGenericParameters)
                .Concat(new[] { typeof(Action) });
            foreach (Type t in types)
                Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, t, v => ToDelegate(v.Function, t));
        }

        internal static Delegate ToDelegate(Closure function, Type type)
        {
            var invoke = type.GetMethod("Invoke");
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(Expression.Constant(new LuaCall(function)), typeof(LuaCall).GetMethod("Call"),
                Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))),
                Expression.Constant(invoke.ReturnType, typeof(Type)));
            if (invoke.ReturnType != typeof(void)) call = Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(type, call, parameters).Compile();
        }

        private class LuaCall
        {
            private readonly Closure function;
            public LuaCall(Closure function) { this.function = function; }

            public object Call(object[] args, Type returnType)
            {
                DynValue result = function.Call(args);
                if (returnType == typeof(void)) return null;
                if (result.IsNil()) return returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
                return result.ToObject(returnType);
            }
        }

        /// <summary>
        /// Releases nothing. XLua's Dispose closes the Lua state, and the env cannot be used after
        /// that.
        /// </summary>
        public void Dispose() { }
    }

    public class LuaTable : IDisposable
    {
        private readonly LuaEnv env;
        internal readonly Table table;

        internal LuaTable(LuaEnv env, Table table)
        {
            this.env = env;
            this.table = table;
        }

        public T Get<T>(string key)
        {
            return (T)env.FromLua(table.Get(key), typeof(T));
        }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            value = (TValue)env.FromLua(table.Get(env.ToLua(key)), typeof(TValue));
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            table.Set(env.ToLua(key), env.ToLua(value));
        }

        public void SetMetaTable(LuaTable metaTable)
        {
            table.MetaTable = metaTable?.table;
        }

        /// <summary>
        /// Empty in this stub. XLua's LuaTable.Dispose releases the reference it holds into the Lua
        /// registry.
        /// </summary>
        public void Dispose() { }
    }
}
