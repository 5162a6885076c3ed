namespace FormatChecker
{
    public class Check_hed_Gaiku
    {
        public static int Check_hed_Gaiku_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
