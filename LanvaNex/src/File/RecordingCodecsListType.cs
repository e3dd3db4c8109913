namespace LanvaNex.File
{
    [System.SerializableAttribute]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.oblero.de/RecordingCodecsList")]
    [System.Xml.Serialization.XmlRootAttribute("recordingcodecslist", Namespace = "http://www.oblero.de/RecordingCodecsList", IsNullable = false)]
    public class RecordingCodecsListType
    {
        private RecordingCodecType[] recordingcodecField;

        [System.Xml.Serialization.XmlElementAttribute("recordingcodec", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RecordingCodecType[] recordingcodec
        {
            get
            {
                return this.recordingcodecField;
            }
            set
            {
                this.recordingcodecField = value;
            }
        }
    }

    [System.SerializableAttribute]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.oblero.de/RecordingCodecsList")]
    public class RecordingCodecType
    {

        private string idField;

        private string codecnameField;

        private string extensionField;

        private string encodercommandlineField;

        private string decodercommandlineField;

        private string mimetypeField;


       
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "integer")]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }


        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codecname
        {
            get
            {
                return this.codecnameField;
            }
            set
            {
                this.codecnameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string encodercommandline
        {
            get
            {
                return this.encodercommandlineField;
            }
            set
            {
                this.encodercommandlineField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string decodercommandline
        {
            get
            {
                return this.decodercommandlineField;
            }
            set
            {
                this.decodercommandlineField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mimetype
        {
            get
            {
                return this.mimetypeField;
            }
            set
            {
                this.mimetypeField = value;
            }
        }
    }
}
