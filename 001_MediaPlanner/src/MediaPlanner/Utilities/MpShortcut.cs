using System;
using System.Windows.Forms;

namespace MediaPlanner.Utilities {
    /// <summary>
    /// Only the key code and type survive serialization. After deserialization the object id is
    /// 0 and the event has no subscribers.
    /// </summary>
    [Serializable]
    public class MpShortcut {
        
        #region Dep vars
        [NonSerialized]
        private int shortCutObjectId;
		
		private int shortCutCode;
        
		private ShortCutType shortCutType;

        [field: NonSerialized]
        public event EventHandler OnCallEvent;
        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public MpShortcut() {
            shortCutObjectId = 0;
        }

        /// <summary>
        /// Создает экземпляр класса с заданным кодом горячей клавиши
        /// </summary>
        public MpShortcut(int shortCutCode) {
            this.shortCutCode = shortCutCode;
        }

        /// <summary>
        /// Создает новый экземпляр горячей клавиши с заданным типом
        /// </summary>
        public MpShortcut(ShortCutType shortCutType) {
            // If there is no default for the type, the code stays 0 and ShortCut renders as
            // "None".
            MpShortcut sc = DefaultShortcut.Get(shortCutType);
            if (sc != null) {
                this.shortCutCode = sc.ShortCutCode;
            }
            this.shortCutType = shortCutType;
        }

        /// <summary>
        /// Создает новый экземпляр горячей клавиши с заданными параметрами
        /// </summary>
        /// <param name="shortCutCode">Код горячей клавиши</param>
        /// <param name="shortCutType">Тип горячей клавиши</param>
        public MpShortcut(int shortCutCode, ShortCutType shortCutType) {
            this.shortCutCode = shortCutCode;
            this.shortCutType = shortCutType;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Лолучает идентификатор автоматически создаваемого объекта (Spot)
        /// </summary>
        public int ShortCutObjectId {
            get {
                return shortCutObjectId;
            }
            set {
                shortCutObjectId = value;
            }
        }

        /// <summary>
        /// Получает код горячей клавиши
        /// </summary>
        public int ShortCutCode {
            get {
                return shortCutCode;
            }
            set {
                shortCutCode = value;
            }
        }

        /// <summary>
        /// Получает тип горячей клавиши
        /// </summary>
        public ShortCutType ShortCutType {
            get {
                return shortCutType;
            }
        }

        /// <summary>
        /// Получает описание горячей клавиши
        /// </summary>
        public string Description {
            get {
                return DefaultShortcut.GetName(shortCutType);
            }
        }

        /// <summary>
        /// Получает строковое значение горячей клавиши
        /// </summary>
        public string ShortCut {
            get {
                string key = string.Empty;
                // Layout follows System.Windows.Forms.Keys: the KeyCode bits hold the key, and
                // Shift, Control and Alt the modifiers. For example, Control | Shift | D5 gives
                // "Ctrl + Shift + 5".
                Keys k = (Keys)ShortCutCode & Keys.KeyCode;
                string sctrl = string.Empty;
                if (((Keys)ShortCutCode & Keys.Control) == Keys.Control)
                {
                    sctrl = "Ctrl";
                }
                if (((Keys)ShortCutCode & Keys.Alt) == Keys.Alt)
                {
                    // Modifiers are always listed in the order Alt, Ctrl, Shift, whatever order
                    // they were pressed in.
                    sctrl = string.IsNullOrEmpty(sctrl) ? "Alt" : "Alt + Ctrl";
                }
                if (((Keys)ShortCutCode & Keys.Shift) == Keys.Shift)
                {
                    sctrl = string.IsNullOrEmpty(sctrl) ? "Shift" : string.Format("{0} + Shift", sctrl);
                }

                // A modifier key on its own has no key part. Since the prefix is only added when a
                // key exists, a code holding just modifiers renders as an empty string.
                if (k != Keys.ShiftKey && k != Keys.ControlKey && k != Keys.Menu) {
                    key = k.ToString();
                    // Turns digit-row names such as "D7" into "7". A single-letter "D" is left as
                    // it is.
                    if (key.Contains("D") && key.Length == 2) {
                        key = key.Replace("D", "");
                    }
                }

                if (!string.IsNullOrEmpty(sctrl) && !string.IsNullOrEmpty(key)) {
                    key = string.Format("{0} + {1}", sctrl, key);
                }
                
                return key;
            }
        }
        #endregion

        #region Virtual methods
        /// <summary>
        /// Проверяет наличие горячей клавиши
        /// </summary>
        /// <param name="shortCut">Объект горячей клавиши</param>
        public bool ShortcutByCode(MpShortcut shortCut) {
            // Compares only the key code, so two shortcuts of different types with the same code
            // count as a clash.
            return shortCut.ShortCutCode == this.shortCutCode;
        }

        /// <summary>
        /// Проверяет наличие горячей клавиши по ее типу
        /// </summary>
        /// <param name="shortCut">Объект горячей клавиши</param>
        public bool ShortcutByType(MpShortcut shortCut) {
            return shortCut.ShortCutType == this.shortCutType;
        }

        /// <summary>
        /// Вызывает событие заложенное в этом объекте
        /// </summary>
        public void CallEvent() {
            CallEvent(this, EventArgs.Empty);
        }

        private void CallEvent(object sender, EventArgs e) {
            if (OnCallEvent != null) {
                //запускаем событие
                OnCallEvent(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// The copy keeps only the code and type. The object id and any event subscribers are not
        /// carried over.
        /// </summary>
        public MpShortcut CreateCopy()
        {
            return new MpShortcut(this.shortCutCode, this.shortCutType);
        }
    }
}
