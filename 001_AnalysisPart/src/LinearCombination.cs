namespace Analysis_Part
{
    /// <summary>
    /// Result of a LinearCombination search: when CombinationExists, vec[i] is the sum over j of
    /// set[j][i] * Multiplicands[j].
    /// </summary>
    public struct LinearCombination<T>
    {
        public bool CombinationExists;
        public T[] Multiplicands;
    }
}
