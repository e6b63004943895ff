/*
 * Keeps one open form per form type and object: the key is the form type's full name, plus the
 * object's FormId when an object is given. Show finds or creates the form under a lock, then
 * brings it up. The FormClosed handler rebuilds the key from the closed form's SingletonObject,
 * then removes and disposes the form. That removal only finds the entry when the form's
 * SingletonObject has the same FormId as the object passed to Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlvaLix.Entities;
using AlvaLix.Forms;
using System.Windows.Forms;
using AlvaLix.ControlLib.Contact.Company;
using AlvaLix.Common.ContactPerson;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.ControlLib.Contact.Private;
using AlvaLix.Tools.IM;
using AlvaLix.Common;

namespace AlvaLix.ControlLib
{
    public static class SingletonFormManager<TForm> where TForm : Form, ISingletonForm
    {
        /// <summary>
        /// Shared by all callers for this TForm; each closed type argument gets its own dictionary
        /// and lock.
        /// </summary>
        private static Dictionary<string, TForm> formDictionary = null;
        private static readonly object lockObj = new object();

        static SingletonFormManager()
        {
            formDictionary = new Dictionary<string, TForm>();
        }

        public static bool isFormExist(ISingletonObject obj)
        {
            string classNameWithNamespace = typeof(TForm).FullName;
            // Same key rule as Show and form_FormClosed; for example, ChatForm with FormId 42
            // gives the full type name followed by "42".
            string formKey = obj == null ? classNameWithNamespace : classNameWithNamespace + obj.FormId;

            return formDictionary.ContainsKey(formKey);
        }

        /// <summary>
        /// 显示与对象对应的唯一窗体：没有时用 CreateForm 新建并登记，已有时还原并激活。
        /// </summary>
        public static TForm Show(ISingletonObject obj = null)
        {
            string classNameWithNamespace = typeof(TForm).FullName;
            string formKey = obj == null ? classNameWithNamespace : classNameWithNamespace + obj.FormId;
            TForm form;
            lock (lockObj)
            {
                // Lookup and insert share one lock, so two racing callers cannot both create a
                // form for the same key.
                if (!formDictionary.TryGetValue(formKey, out form))
                {
                    // Each branch of CreateForm converts obj with "as", so an object of the wrong
                    // interface reaches the form's constructor as null.
                    form = (TForm)CreateForm(typeof(TForm), obj);
                    // The close handler is attached before the form is registered, so every
                    // registered form leaves the dictionary when it closes.
                    form.FormClosed += form_FormClosed;
                    formDictionary.Add(formKey, form);
                }
            }
            // Showing happens outside the lock, so the lock is held only for the dictionary work.
            FormUtil.ShowSingletonForm(form);
            return form;
        }

        ///生成对应窗体
        ///此方法可以窗体支持构造函数传参问题
        private static Form CreateForm(Type type, ISingletonObject obj)
        {
            if (type == typeof(ChatForm)) return new ChatForm(obj as IChatter);
            if (type == typeof(DepartmentChatForm)) return new DepartmentChatForm(obj as IDepartment);
            if (type == typeof(ContactPeronDetailForm)) return new ContactPeronDetailForm(obj as IChatterWrapper);
            if (type == typeof(PrivateGroupForm)) return new PrivateGroupForm(obj as IPrivateContactGroup);
            if (type == typeof(CompanyForm)) return new CompanyForm(obj as ICompany);
            if (type == typeof(PrivateConatctForm)) return new PrivateConatctForm(obj as IPrivateContact);
            if (type == typeof(PublicConatctForm)) return new PublicConatctForm(obj as IPublicContact);
            if (type == typeof(WGChatForm)) return new WGChatForm(obj as IWorkGroup);

            return null;
        }

        private static void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            TForm closedForm = sender as TForm;
            string classNameWithNamespace = typeof(TForm).FullName;
            string formKey = closedForm.SingletonObject == null ? classNameWithNamespace : classNameWithNamespace + closedForm.SingletonObject.FormId;
            lock (lockObj)
            {
                if (formDictionary.ContainsKey(formKey))
                {
                    formDictionary.Remove(formKey);
                }
            }
            closedForm.Dispose();
            closedForm = null;
        }

        public static List<TForm> AllForms
        {
            get
            {
                // Returns a copy, so forms closing later do not change a list a caller is walking.
                return new List<TForm>(formDictionary.Values);
            }
        }

        public static TForm GetForegroundWindow(IntPtr handlerID)
        {
            // Matches a form by its window handle and returns null when none matches.
            return formDictionary.Values.FirstOrDefault(f => (IntPtr)f.Handle == handlerID);
        }
    }
}
