namespace FormatChecker
{
    public class Check_hed
    {
        public static int Check_hed_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
