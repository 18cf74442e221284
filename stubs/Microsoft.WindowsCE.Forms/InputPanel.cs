// Stand-in for Microsoft.WindowsCE.Forms, the phone's soft input panel (SIP). The desktop has no
// input panel, so it offers a short fixed list of input methods as a phone would have; only the
// members the program calls are here.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.WindowsCE.Forms
{
    public class InputMethod
    {
        internal InputMethod(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class InputMethodCollection : IEnumerable
    {
        private readonly List<InputMethod> methods = new List<InputMethod>();

        internal InputMethodCollection(params string[] names)
        {
            foreach (string name in names)
            {
                methods.Add(new InputMethod(name));
            }
        }

        public int Count
        {
            get { return methods.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return methods.GetEnumerator();
        }
    }

    public class InputPanel
    {
        private readonly InputMethodCollection inputMethods =
            new InputMethodCollection("Keyboard", "Letter Recognizer", "Block Recognizer", "Transcriber");

        public InputMethodCollection InputMethods
        {
            get { return inputMethods; }
        }
    }
}
