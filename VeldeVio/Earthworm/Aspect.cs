/*
 * Inserts advice into a remoting message chain, keyed by method name. The constructor loads an
 * advice provider by assembly path and class name and keeps its before, stop and after tables.
 * SyncProcessMessage runs the before advice first. It then asks the stop advice whether to forward
 * the call to the next sink, and hands any reply to the after advice. Calls that are not forwarded
 * get a ReturnMessage built from the call with a null exception.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Collections.Generic;
namespace VeldeVio.Earthworm
{
    class Aspect:IMessageSink,IDisposable{
        private IMessageSink sink=null;
        private Dictionary<String,IBeforeAdvice> beforeAdvices;
        private Dictionary<String,IStopAdvice> stopAdvices;
        private Dictionary<String,IAfterAdvice> afterAdvices;
        /// <summary>
        /// Any load or creation failure is swallowed and the tables stay null, so every call then
        /// passes straight through with no advice.
        /// </summary>
        internal Aspect(IMessageSink sink,String assemblyName,String className){
            this.sink=sink;
            try{
            // A class that does not implement IAdviceProvider makes the cast yield null, with the
            // same pass-through result as a failed load.
            IAdviceProvider ap= Assembly.LoadFrom(assemblyName).CreateInstance(className) as IAdviceProvider;
            if(ap!=null){
                beforeAdvices=ap.BeforeAdvices;
                stopAdvices=ap.StopAdvices;
                afterAdvices=ap.AfterAdvices;
            }
            }catch(Exception){
                //do nothing
            }
        }
        /// <summary>
        /// Asynchronous calls are not forwarded down the chain and get no reply sink handling.
        /// </summary>
        public IMessageCtrl AsyncProcessMessage(
 IMessage msg,
 IMessageSink replySink)
{return null;}
         public IMessageSink NextSink
{
 get{return sink;}
}
         public IMessage SyncProcessMessage(IMessage msg)
{
    IMethodCallMessage mcMsg=msg as IMethodCallMessage;
    // Lookups use only the method name, so all overloads of a method share one advice entry.
    String methodName=mcMsg.MethodName;
    //前置通知查询和执行
    IBeforeAdvice before=FindAdvice<IBeforeAdvice>(methodName,beforeAdvices);
    if(before!=null){
        before.DoAdvice(mcMsg);
    }
    //软阻止查询和执行
    IStopAdvice stop=FindAdvice<IStopAdvice>(methodName,stopAdvices);
    //接下来执行的响应消息对象
    IMessage rtnMsg=null;
    // For example, if CanContinueMethod returns false, rtnMsg stays null, the after advice is
    // skipped and the fallback ReturnMessage is returned.
    if(stop!=null){
        //如果允许继续执行才进行后面的方法执行
        if(stop.CanContinueMethod(mcMsg)){
            rtnMsg=NextSink.SyncProcessMessage(msg);
        }
    }else{
        //没有软阻止就直接方法调用
        rtnMsg=NextSink.SyncProcessMessage(msg);
    }
    if(rtnMsg!=null){
        //软阻止说可以继续执行，将响应对象（返回值和异常）传递给IAfterAdvice来执行行动（如回滚）
        IMethodReturnMessage mrMsg=rtnMsg as IMethodReturnMessage;
        IAfterAdvice after=FindAdvice<IAfterAdvice>(methodName,afterAdvices);
        if(after!=null){
            after.DoAdvice(mrMsg);
        }
        return rtnMsg;
    }else return new ReturnMessage(null,mcMsg);
}
        //查询表中key为name的增强
        private T FindAdvice<T>(String name,Dictionary<String,T> advices){
            // Returns default(T), which is null for these interface types, when the table is
            // missing or has no entry; it locks on the dictionary instance itself.
            T advice=default(T);
            if(advices==null){
                return advice;
            }
            lock(advices){
                if(advices.ContainsKey(name)){
                    return advices[name];
                }
            }
            return advice;
        }

        ~Aspect(){
            Dispose();
        }
        /// <summary>
        /// Clears only the next-sink reference; later calls through NextSink then reach a null
        /// sink.
        /// </summary>
        public void Dispose(){
            sink=null;
            GC.SuppressFinalize(this);
        }
    }
}
