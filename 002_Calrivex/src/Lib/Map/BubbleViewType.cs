namespace Calrivex.Lib.Map
{
    public enum BubbleViewType
    {
        /// <summary>
        /// <para>Mjera sa većim prikazom ima veči udio u mapi</para>
        /// <para>ALL(90)</para>
        /// </summary>
        Absolute = 0,

        /// <summary>
        /// NE Koristi se: <para>Traži se mjera sa najvišom vredošču (PIN) </para>
        /// <para>Mapa se boja pomoću pinova i raspona: 1. 220.000, 2. 110.000, 3. 30.000</para>
        /// </summary>
        RelativeToOthers = 1,

        /// <summary>
        /// NE Koristi se: <para>Traži se mjera sa najvišom vredošču </para>
        /// <para>Mapa se boja pomoću PIN, BUBLE i raspona: 1. 220.000, 2. 110.000, 3. 30.000 sa svakim od 3 mjere</para>
        /// </summary>
        Relative = 2
    }
}
