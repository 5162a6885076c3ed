namespace FormatChecker
{
    public class Check_atr_Gaiku
    {
        public static int Check_atr_Gaiku_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
