using System.Collections.Generic;

namespace Calrivex.Lib.Olap {
	/// <summary>
	/// Classe statistiche di un dataset Multidimensionale
	/// </summary>
	public class ResultStatistics {
		/// <summary> La misura minima dell'intero dataset </summary> 
		public decimal Min;
		/// <summary> La misura media dell'intero dataset </summary> 
		public decimal Avg;
		/// <summary> La misura massima dell'intero dataset </summary> 
		public decimal Max;
		/// <summary> La somma delle misure dell'intero dataset </summary> 
		public decimal Sum;
		/// <summary> Array con le misure minime di ogni singola misura </summary> 
		public SortedList<string, decimal> MeasureMin;
		/// <summary> Array con le misure medie di ogni singola misura </summary> 
		public SortedList<string, decimal> MeasureAvg;
		/// <summary> Array con le misure massime di ogni singola misura </summary> 
		public SortedList<string, decimal> MeasureMax;
		/// <summary> Array con le soune delle misure di ogni singola misura </summary> 
		public SortedList<string, decimal> MeasureSum;

		/// <summary>
		/// Cancella tutti i valori e le collezioni di confideratione
		/// </summary>
		public void Clear() {
			// Min starts at the largest decimal and Max at the smallest, so the first measured
			// value replaces each of them on comparison.
			Min = decimal.MaxValue;
			Avg = 0;
			Max = decimal.MinValue;
			Sum = 0;
			// New empty lists are created rather than cleared in place, so references held
			// elsewhere keep their old contents.
			MeasureMin = new SortedList<string, decimal>();
			MeasureAvg = new SortedList<string, decimal>();
			MeasureMax = new SortedList<string, decimal>();
			MeasureSum = new SortedList<string, decimal>();
		}

		/// <summary>
		/// Restituisce il numero di misure presenti
		/// </summary>
		public int MeasuresCount() {
			// The lists are public fields and can be set to null; if either is null, the result is
			// 0.
			if ((MeasureSum != null) && (MeasureMax != null)) {
				return MeasureMax.Count;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Inizializza un nuovo oggetto di questa classe
		/// </summary>
		public ResultStatistics() {
			Min = decimal.MaxValue;
			// Unlike Clear, a new object starts Avg at decimal.MaxValue, not 0, so fresh and
			// cleared objects hold different starting values for Avg.
			Avg = decimal.MaxValue;
			Max = decimal.MinValue;
			Sum = 0;
			MeasureMin = new SortedList<string, decimal>();
			MeasureAvg = new SortedList<string, decimal>();
			MeasureMax = new SortedList<string, decimal>();
			MeasureSum = new SortedList<string, decimal>();
		}
	}
}
