/*
 * Plain stand-in for the label application's COM server (LabelManager2), which these machines
 * lack. It holds only the members the program calls: labels are read from text files with one
 * `name=value` line per variable, and each call writes one line to standard output naming the
 * call and its arguments, so a run shows what the program asked of the label application. It
 * prints nothing, shows no dialog and changes no label, so Save has nothing to write back.
 */
namespace LabelManager2
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public enum enumDialogType
    {
        enumdlgPrinterVariables,
        enumdlgPageSetup
    }

    public class ApplicationClass
    {
        public readonly Documents Documents = new Documents();
        public readonly Dialogs Dialogs = new Dialogs();

        /// <summary>
        /// Where labels are looked for: the working directory.
        /// </summary>
        public string DefaultFilePath
        {
            get { return Environment.CurrentDirectory; }
        }

        /// <summary>
        /// The label last opened, or null when none is open.
        /// </summary>
        public Document ActiveDocument
        {
            get { return Documents.Active; }
        }

        public void Quit()
        {
            Console.WriteLine("Quit()");
        }
    }

    public class Documents
    {
        private readonly List<Document> opened = new List<Document>();

        internal Document Active
        {
            get { return opened.Count == 0 ? null : opened[opened.Count - 1]; }
        }

        public Document Open(string fileName, bool readOnly)
        {
            Console.WriteLine("Documents.Open({0}, {1})", fileName, readOnly);
            Document document = new Document(fileName, File.ReadAllLines(fileName));
            opened.Add(document);
            return document;
        }

        public void CloseAll(bool save)
        {
            Console.WriteLine("Documents.CloseAll({0})", save);
            opened.Clear();
        }
    }

    public class Document
    {
        private readonly string fileName;
        public readonly Variables Variables = new Variables();

        internal Document(string fileName, string[] lines)
        {
            this.fileName = fileName;
            foreach (string line in lines)
                if (line.IndexOf('=') > 0)
                    Variables.Count++;
        }

        public void CopyToClipboardEx(bool preview, int left, int top, int width, int height)
        {
            Console.WriteLine("Document.CopyToClipboardEx({0}, {1}, {2}, {3}, {4})", preview, left, top, width, height);
        }

        public void PrintDocument(int quantity)
        {
            Console.WriteLine("Document.PrintDocument({0})", quantity);
        }

        public void Save()
        {
            Console.WriteLine("Document.Save({0})", fileName);
        }
    }

    public class Variables
    {
        public int Count { get; internal set; }
    }

    public class Dialogs
    {
        public Dialog Item(enumDialogType type)
        {
            return new Dialog(type);
        }
    }

    public class Dialog
    {
        private readonly enumDialogType type;

        internal Dialog(enumDialogType type)
        {
            this.type = type;
        }

        public void Show(IntPtr owner)
        {
            Console.WriteLine("Dialogs.Item({0}).Show({1})", type, owner);
        }
    }
}
