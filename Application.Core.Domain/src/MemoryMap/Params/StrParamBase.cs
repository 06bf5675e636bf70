/*
 * Base for fixed-length string parameters. The text is kept in ObjectValue and limited to Length −
 * 1 UTF-8 bytes, so a zero terminator fits in the field. Reading decodes Length bytes as UTF-8 and
 * stops at the first zero character. Writing emits the text, a zero byte and filler up to Length,
 * all in reversed byte order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Application.Core.Utils;

namespace Application.Core.Domain.MemoryMap.Params
{
    public class StrParamBase : Param, IEquatable<StrParamBase>
    {
        public string Value
        {
            get
            {
                // Ищем конец строки (индекс символа '\0').
                var str = ObjectValue == null ? string.Empty : ObjectValue.ToString();
                var termIndex = str.IndexOf('\0');
                
                // Ограничим длину строки в зависимости от размера поля страницы.
                return str.Substring(0, termIndex < 0 ? str.Length : termIndex).ShortenStringToByteSize(Length - 1);
            }
            set
            {
                // Перед записью на устройство ограничим длину строки в зависимости от размера поля страницы.
                ObjectValue = value.ShortenStringToByteSize(Length - 1);
            }
        }

        public StrParamBase()
        {
        }
        
        public StrParamBase(int index) : base(index)
        {
            Value = string.Empty;
        }
        
        public override void Deserialize(System.IO.BinaryReader reader)
        {
            // Читаем данные с устройства.
            byte[] bytes = reader.ReadBytes(Length);
            
            // Ищем конец строки (индекс символа '\0').
            var str = System.Text.Encoding.UTF8.GetString(bytes);
            var termIndex = str.IndexOf('\0');
            
            // Ограничим длину строки в зависимости от размера поля страницы.
            str = str.Substring(0, termIndex < 0 ? str.Length : termIndex);
            
            // Drops one character at a time until the UTF-8 size is below Length. With Length 8,
            // for example, the kept text is at most 7 bytes.
            while (System.Text.Encoding.UTF8.GetByteCount(str) >= Length)
                str = str.Substring(0, str.Length - 1);
                
            // СОхраняем результат.
            Value = str;
        }
        
        public override void Serialize(System.IO.BinaryWriter writer)
        {
            var bytes = new List<byte>(System.Text.Encoding.UTF8.GetBytes(Value)) { 0 };
            // The filler is MemoryMap.MemoryEmptyValue, and Math.Max keeps its count at zero when
            // the text and terminator already fill the field. Example: Length 8 with "abc" gives
            // a, b, c, 0 and four filler bytes.
            bytes.AddRange(Enumerable.Repeat(MemoryMap.MemoryEmptyValue, Math.Max(0, Length - bytes.Count)));
            // The whole field, terminator and filler included, is reversed before writing, so the
            // filler comes first in the output.
            bytes.Reverse();
            
            writer.Write(bytes.ToArray());
        }

        public override string ToString()
        {
            return Value;
        }
        
        public override bool Equals(object obj)
        {
            return this.Equals(obj as StrParamBase);
        }
        
        public bool Equals(StrParamBase other)
        {
            return 
                base.Equals((Param) other) && this.Value == other.Value;
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
