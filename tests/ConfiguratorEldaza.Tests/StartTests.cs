using System.Windows.Forms;
using Xunit;

namespace ConfiguratorEldaza.Tests
{
    public class StartTests
    {
        static void Enter(PassForm f, string pw)
        {
            T.Ctl(f, "textBox1").Text = pw;
            ((Button)T.Ctl(f, "button1")).PerformClick();
        }

        [Fact]
        public void PassForm_GrantsByPassword_AndKeepsDialogOnWrongOne()
        {
            T.Ui(() =>
            {
                MySecurity sec = new MySecurity { oper = T.Oper, nalad = T.Nalad };
                foreach (string pw in new[] { T.Nalad, T.Oper })
                {
                    PassForm p = new PassForm { mysecur_ = sec };
                    bool keptOpen = false;
                    T.Answer<PassForm>(f => { Enter(f, "x"); keptOpen = f.Visible && f.DialogResult == DialogResult.None; Enter(f, pw); });
                    Assert.Equal(DialogResult.OK, p.ShowDialog());
                    Assert.True(keptOpen);
                    Assert.Equal(new[] { "Неверный пароль!" }, T.Messages.ToArray());
                    T.Messages.Clear();
                    Assert.True(p.isoper);
                    Assert.Equal(pw == T.Nalad, p.isnalad);
                    Assert.False(p.isadmin);
                }
            });
        }
    }
}
