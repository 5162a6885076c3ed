namespace FormatChecker
{
    public class Check_atr
    {
        public static int Check_atr_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
