namespace FormatChecker
{
    public class Check_und
    {
        public static int Check_und_Exec(ref PROCINFO objProcInfo)
        {
            return 0;
        }
    }
}
