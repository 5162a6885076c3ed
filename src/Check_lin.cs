namespace FormatChecker
{
    public class Check_lin
    {
        public static int Check_lin_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
