/*
 * Holds one aspect's configuration: the assembly and class names, a deploy model, and comma lists
 * of pointcut types, action positions and methods to match. For the Singleton model the aspect is
 * built once at construction and kept in SingletonAspect. AspectInfoCollection is an ArrayList
 * whose indexer returns its entries typed as AspectInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VeldeVio.Proxy
{
    class AspectInfo
    {
        public String AssemblyName = "";
        public String ClassName = "";
        public String DeployModel = "";
        public List<String> PointCutType;
        public List<String> ActionPosition;
        public String MatchClass = "";
        public List<String> MatchMethod;
        public IAspect SingletonAspect = null;

        public AspectInfo(String assemblyName, String className, String deployModel, String pointCutType, String actionPosition, String matchClass, String matchMethod)
        {
            this.AssemblyName = assemblyName;
            this.ClassName = className;
            this.DeployModel = deployModel;
            // Each comma list drops empty entries, so "Before,,After" becomes Before and After.
            this.PointCutType = new List<string>(pointCutType.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            this.ActionPosition = new List<string>(actionPosition.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            this.MatchClass = matchClass;
            this.MatchMethod = new List<string>(matchMethod.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            // The match is case-sensitive, so "singleton" creates no instance.
            if (DeployModel.Equals("Singleton"))
            {
                try
                {
                    // The as cast gives null when the class does not implement IAspect, and the
                    // catch leaves null when loading or construction fails.
                    SingletonAspect = Activator.CreateInstance(AssemblyName, ClassName).Unwrap() as IAspect;
                }
                catch { }
            }
        }
    }

    class AspectInfoCollection : ArrayList
    {
        public new AspectInfo this[int i]
        {
            get
            {
                // Items that are not AspectInfo come back as null; an index out of range still
                // throws from ArrayList.
                return base[i] as AspectInfo;
            }
        }
    }
}
