/*
 * Class attribute that makes remoting activation create a fresh context for each instance. The new
 * context carries an AspectOrientedProperty built from the stored assembly and class names.
 * IsContextOK returning false is what forces the new context.
 */
using System;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
namespace VeldeVio.Earthworm
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AspectOrientedAttribute:Attribute,IContextAttribute,IDisposable
    {
	    private string assemblyName;
	    private string className;

        public AspectOrientedAttribute(string assemblyName,string className){
            this.assemblyName=assemblyName;
            this.className=className;
        }
        ~AspectOrientedAttribute(){
            Dispose();
        }
        /// <summary>
        /// After Dispose, any later activation would build the property with null names.
        /// </summary>
        public void Dispose(){
            this.assemblyName=null;
            this.className=null;
            System.GC.SuppressFinalize(this);
        }
        public void GetPropertiesForNewContext(IConstructionCallMessage
 msg){
 // Each activation adds a new property instance using the names captured by the constructor.
 msg.ContextProperties.Add(new AspectOrientedProperty(assemblyName,className));
}

 public bool IsContextOK(Context ctx,IConstructionCallMessage
 msg){ 
return false;
//switch this way so that the new context
//will be always be constructed
}

    }
}
