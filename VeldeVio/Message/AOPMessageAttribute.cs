/*
 * Class attribute that reads three comma-separated lists of method names and binds three handler
 * methods of a type loaded by name from an assembly file. The constructor does all of the loading
 * once. GetAOPProperty then hands the name lists and the three delegates to a new
 * AOPMessageProperty. Any delegate that failed to bind is passed on as null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VeldeVio.Message
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AOPMessageAttribute : AOPAttribute
    {
        private List<String> beforeMethodNames = null;
        private List<String> afterMethodNames = null;
        private List<String> interruptMethodNames = null;

        private BeforeAOPHandle beforeAction = null;
        private AfterAOPHandle afterAction = null;
        private InterruptAOPHandle interruptAction = null;

        public AOPMessageAttribute(String beforeMethodNames, String afterMethodNames, String interruptMethodNames, String assemblyFile, String aopClassFullName, String OnBefore, String OnAfter, String OnInterrupt)
        {
            // RemoveEmptyEntries drops blanks, so "Save,,Load," yields the two names Save and
            // Load, and an empty string yields an empty list.
            this.beforeMethodNames = new List<String>(beforeMethodNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            this.afterMethodNames = new List<String>(afterMethodNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            this.interruptMethodNames = new List<String>(interruptMethodNames.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            // LoadFrom sits outside the try, so a missing or unloadable file throws out of the
            // constructor.
            Assembly asmbly = Assembly.LoadFrom(assemblyFile);
            if (asmbly != null)
            {
                // The lookup ignores case and returns null instead of throwing when the type is
                // absent, which leaves all three delegates null.
                Type aopType = asmbly.GetType(aopClassFullName, false, true);
                if (aopType != null)
                {
                    try
                    {
                        // The type needs a public parameterless constructor, and all three
                        // delegates are bound to this one instance.
                        Object aopObj = Activator.CreateInstance(aopType);
                        // With throwOnBindFailure false, a name that matches no compatible method
                        // gives null rather than an exception. The catch still swallows other
                        // failures, such as a constructor that throws, and any delegates not yet
                        // bound stay null.
                        beforeAction = (BeforeAOPHandle)Delegate.CreateDelegate(typeof(BeforeAOPHandle), aopObj, OnBefore, false);
                        afterAction = (AfterAOPHandle)Delegate.CreateDelegate(typeof(AfterAOPHandle), aopObj, OnAfter, false);
                        interruptAction = (InterruptAOPHandle)Delegate.CreateDelegate(typeof(InterruptAOPHandle), aopObj, OnInterrupt, false);
                    }
                    catch { }
                }
            }
        }

        protected override AOPProperty GetAOPProperty()
        {
            return new AOPMessageProperty(beforeMethodNames, afterMethodNames, interruptMethodNames, beforeAction, afterAction, interruptAction);
        }
    }
}
