using System.Collections.Generic;

namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Plain holder of a report template's table and column names. Nothing is validated.
    /// </summary>
    public class PredlozakInfo
    {
        public string id;
        public string table;
        public string idField;
        public string templateField;
        public string queryField;
        public string name;
        public string nameField;
        public List<string> fields;

        /// <summary>
        /// Konstruktor koji se koristi kada polja queryField nema u predlošku (izvještaj stavka po stavka).
        /// </summary>
        /// <param name="id"></param>
        /// <param name="table"></param>
        /// <param name="idField"></param>
        /// <param name="templateField"></param>
        /// <param name="queryField"></param>
        /// <param name="fields"></param>
        public PredlozakInfo(string id, string table, string idField, string templateField, string queryField, List<string> fields)
        {
            this.id = id;
            this.table = table;
            this.idField = idField;
            this.templateField = templateField;
            this.queryField = queryField;
            // The list is stored by reference, so the caller's later changes show here.
            this.fields = fields;
        }
        /// <summary>
        /// Konstruktor koji se koristi kada polja queryField ima u predlošku (izvještaja po ekranu).
        /// </summary>
        /// <param name="id"></param>
        /// <param name="table"></param>
        /// <param name="idField"></param>
        /// <param name="templateField"></param>
        /// <param name="queryField"></param>
        /// <param name="nameField"></param>
        /// <param name="name"></param>
        /// <param name="fields"></param>
        public PredlozakInfo(string id, string table, string idField, string templateField, string queryField, string nameField, string name, List<string> fields)
        {
            this.id = id;
            this.table = table;
            this.idField = idField;
            this.templateField = templateField;
            this.queryField = queryField;
            this.fields = fields;
            this.nameField = nameField;
            this.name = name;
        }
    }
}
