namespace PrideLor.Client.Common
{
    /// <summary>
    /// An int held by reference, so a score or combo counter can be shared and changed in place.
    /// </summary>
    public class WrappedInt
    {
        private int m_Value = 0;

        public WrappedInt()
        {
        }

        public WrappedInt Clone()
        {
            WrappedInt copy = new WrappedInt();
            copy.m_Value = m_Value;
            return copy;
        }

        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
