/*
 * Windows Forms binding with a custom parse step. When the target type declares a
 * TypeConverterAttribute, it converts the entered value with that converter and writes the result
 * straight into the bound field of the data source.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.Lib;

namespace Calrivex.Orion{
    public class BindingWithConverter : Binding{
        public BindingWithConverter(String propertyName, Object dataSource, String dataMember)
            : base(propertyName, dataSource, dataMember){}

        protected override void OnParse(ConvertEventArgs cevent){
            // The attribute is read from DesiredType only, not inherited, and the base parse is
            // skipped in that case. Any exception in either branch is swallowed, so a rejected
            // value raises nothing.
            Object[] atributi = cevent.DesiredType.GetCustomAttributes(typeof (TypeConverterAttribute), false);

            try{
                if (atributi.Length > 0){
                    var cvrt = (TypeConverterAttribute) atributi[0];
                    var pret = (TypeConverter) Poly.Instanciraj(Type.GetType(cvrt.ConverterTypeName));
                    Object resc = pret.ConvertFrom(cevent.Value);

                    Poly.SetValue(DataSource, BindingMemberInfo.BindingField, resc);
                } else{
                    base.OnParse(cevent);
                }
            } catch{}
        }
    }
}
