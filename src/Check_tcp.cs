namespace FormatChecker
{
    public class Check_tcp
    {
        public static int Check_tcp_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
