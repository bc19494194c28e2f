namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// One gene (an effect) of a player: its ID, its kind (GeneAction) and two parameters; for a
    /// reading gene (Gene_Peruse) nParam2 is the seconds left.
    /// </summary>
    public class GeneData : System.ICloneable
    {
        public ushort nGeneID;
        public int nType;
        public int nParam1;
        public int nParam2;

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Wire order: ushort ID, byte kind, int parameter 1, int parameter 2.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            nGeneID = DataIn.GetUShort();
            nType = DataIn.GetByte();
            nParam1 = DataIn.GetInt();
            nParam2 = DataIn.GetInt();
            return true;
        }
    }
}
