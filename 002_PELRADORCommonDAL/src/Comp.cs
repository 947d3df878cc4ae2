/*
 * Evaluates C# text by wrapping it in a generated class Calc whose parameterless method Run
 * returns object. The source is compiled in memory with the C# code provider, an instance is
 * created and Run is invoked by reflection. Calculate wraps an expression in a return statement,
 * while CalculateForStr inserts the text as the whole method body. Both rewrite every slash before
 * compiling and force a garbage collection after the call.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;//.NET开发环境所在路径 Microsoft .NET\Framework\v2.0.50727\Microsoft.CSharp.dll




namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 简介：计算字符串型表达式 例："-12+4*(1.1E-23*2+116)"
    /// </summary>
    public class Comp
    {
        /// <summary>
        /// 通过动态编译执行字符串 执行效率不是很高 弊端：当执行字符串产生且不断
        /// 变化时系统将会在内存堆中不断分配新的对象，而旧对象也不会被释放，这样下去的
        /// 结果就是内存的溢出。 所以高效率的动态执行需要单开一个AppDomain来操作才
        /// 可以进行即时的内存释放。 参考：NewLife.Script.DynamicScript
        /// </summary>
        /// <param name="expression">需要运算的表达式</param>
        /// <returns>返回表达式的值</returns>
        public static object Calculate(string expression)
        {
            string className = "Calc";
            string methodName = "Run";
            // Turns each division into floating-point division so integer operands do not
            // truncate. For example, "7/2" becomes "7*1.0/2", which yields 3.5 instead of 3.
            expression = expression.Replace("/", "*1.0/");
            //创建编译器实例。
            //CodeDomProvider类里定义了接口ICodeCompiler 创建编译器实例CreateCompiler()方法直接返回null 
            //注意有CodeDomProvider和CSharpCodeProvider之分
            CodeDomProvider objCompile = new CSharpCodeProvider();



            //设置编译参数。 参考：CompilerParameters成员
            CompilerParameters objCompilerParameters = new CompilerParameters();
            objCompilerParameters.GenerateExecutable = false;
            objCompilerParameters.GenerateInMemory = true;


            //创建动态代码
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;\n");
            sb.Append("public class " + className + "\n");
            sb.Append("{\n");
            sb.Append(" public object " + methodName + "()\n");
            sb.Append(" {\n");
            // The text must be a single C# expression, and its value is boxed into object. "1+2"
            // returns an int 3, while "7/2" after the rewrite returns a double 3.5.
            sb.Append(" return " + expression + ";\n");
            sb.Append(" }\n");
            sb.Append("}");


            //开始编译 返回编译结果。 参考：CompilerResults成员
            CompilerResults cr = objCompile.CompileAssemblyFromSource(objCompilerParameters, sb.ToString());//编译打入内存
            //Assembly 中 定义程序集，程序集是一个可执行文件 exe或dll 包含了元数据和清单清单描述了程序集功能 从编译器接收返回程序集

            System.Reflection.Assembly a = cr.CompiledAssembly;
            // The class and method names passed here must match the names written into the
            // generated source above, since both are plain strings.
            object o = a.CreateInstance(className);//创建实例传入类名 这个类必须来自程序集
            Type t = o.GetType();
            MethodInfo m = t.GetMethod(methodName);//MethodInfo成员和继承成员
            object s = m.Invoke(o, null);//通过反射执行方法无参，相同类中的类型相同成员也可执行
            GC.Collect();
            return s;
        }


        /// <summary>
        /// Works like Calculate except that the text becomes the body of Run, so the caller
        /// supplies complete statements ending in a return of a value. The slash rewrite still
        /// applies to every '/' in that body, including any inside string literals.
        /// </summary>
        public static object CalculateForStr(string expression)
        {
            string className = "Calc";
            string methodName = "Run";
            expression = expression.Replace("/", "*1.0/");
            //创建编译器实例。
            //CodeDomProvider类里定义了接口ICodeCompiler 创建编译器实例CreateCompiler()方法直接返回null 
            //注意有CodeDomProvider和CSharpCodeProvider之分
            CodeDomProvider objCompile = new CSharpCodeProvider();



            //设置编译参数。 参考：CompilerParameters成员
            CompilerParameters objCompilerParameters = new CompilerParameters();
            objCompilerParameters.GenerateExecutable = false;
            objCompilerParameters.GenerateInMemory = true;


            //创建动态代码
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;\n");
            sb.Append("public class " + className + "\n");
            sb.Append("{\n");
            sb.Append(" public object " + methodName + "()\n");
            sb.Append(" {\n");
            // No return keyword is added here, unlike in Calculate; a body without its own return
            // statement does not compile.
            sb.Append(expression);
            sb.Append(" }\n");
            sb.Append("}");


            //开始编译 返回编译结果。 参考：CompilerResults成员
            CompilerResults cr = objCompile.CompileAssemblyFromSource(objCompilerParameters, sb.ToString());//编译打入内存
            //Assembly 中 定义程序集，程序集是一个可执行文件 exe或dll 包含了元数据和清单清单描述了程序集功能 从编译器接收返回程序集

            System.Reflection.Assembly a = cr.CompiledAssembly;
            object o = a.CreateInstance(className);//创建实例传入类名 这个类必须来自程序集
            Type t = o.GetType();
            MethodInfo m = t.GetMethod(methodName);//MethodInfo成员和继承成员
            object s = m.Invoke(o, null);//通过反射执行方法无参，相同类中的类型相同成员也可执行
            GC.Collect();
            return s;
        }
    }
}
