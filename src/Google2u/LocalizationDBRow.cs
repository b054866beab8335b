/*
 * Holds one row of text in five languages, each trimmed on construction, and returns a value by
 * column position or by column name. The indexer, GetStringDataByIndex and GetStringData read the
 * same five fields, and positions 0 to 4 follow the order of the static name map. An unknown
 * position or name returns an empty string instead of throwing.
 */
namespace Google2u {
	using System;

	[Serializable]
	public class LocalizationDBRow: IGoogle2uRow {

		public string _EN = "";
		public string _FR = "";
		public string _DE = "";
		public string _IT = "";
		public string _ES = "";

		/// <summary>
		/// The ID argument is not stored. Each text argument is trimmed, so a null one throws
		/// NullReferenceException.
		/// </summary>
		public LocalizationDBRow( string __GOOGLEFU_ID,
                string __EN, 
                string __FR, 
                string __DE, 
                string __IT, 
                string __ES) { 
			_EN = __EN.Trim(); 
			_FR = __FR.Trim(); 
			_DE = __DE.Trim(); 
			_IT = __IT.Trim(); 
			_ES = __ES.Trim(); 
		}



        /// <summary>
        /// Positions here match the cases in GetStringDataByIndex, so "_DE" maps to 2, and index 2
        /// returns _DE.
        /// </summary>
        static private System.Collections.Generic.Dictionary<string, int> _fieldNameToIndexMap = new System.Collections.Generic.Dictionary<string, int>() { 
                { "_EN", 0 },
                { "_FR", 1 },
                { "_DE", 2 },
                { "_IT", 3 },
                { "_ES", 4 },
            };

        /// <summary>
        /// Adding a language means changing this count, both switches and the name map together.
        /// </summary>
        public int Length { 
            get { return 5; } 
        }
        public string this [int i] {
            get { return GetStringDataByIndex(i); }
        }

        public string GetStringDataByIndex(int index) {
            var val = string.Empty;

            // An index outside 0 to 4, such as 5 or -1, matches no case and returns the empty
            // default.
            switch (index) {
        
                case 0:
                    val = _EN.ToString();
                    break;

                case 1:
                    val = _FR.ToString();
                    break;

                case 2:
                    val = _DE.ToString();
                    break;

                case 3:
                    val = _IT.ToString();
                    break;

                case 4:
                    val = _ES.ToString();
                    break;
            }
            return val;
        }

        public string GetStringData(string colID) {
            var val = string.Empty;

            // Matching is exact and case-sensitive, so "_en" returns empty.
            switch(colID) {
                case "_EN":
                    val = _EN.ToString();
                    break;

                case "_FR":
                    val = _FR.ToString();
                    break;

                case "_DE":
                    val = _DE.ToString();
                    break;

                case "_IT":
                    val = _IT.ToString();
                    break;

                case "_ES":
                    val = _ES.ToString();
                    break;

            }
            return val;
        }


		/// <summary>
		/// Yields, for example, "{_EN : Yes} {_FR : Oui} " and so on for each field, with a
		/// trailing space.
		/// </summary>
		public override string ToString() {
				string toReturn = string.Empty;
				toReturn += "{_EN : " + _EN.ToString() + "} ";
				toReturn += "{_FR : " + _FR.ToString() + "} ";
				toReturn += "{_DE : " + _DE.ToString() + "} ";
				toReturn += "{_IT : " + _IT.ToString() + "} ";
				toReturn += "{_ES : " + _ES.ToString() + "} ";
			return toReturn;
		}
	}
}
