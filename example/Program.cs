/*
 * Adds one account record built from the four command-line arguments and prints its new id, then
 * prints how many records that site and user have and lists up to ten of them in descending id
 * order.
 */
using System;
using BralaRia.ClassManager.BLL;
using BralaRia.ClassManager.Model;

// 例子:如网站一样增加一条记录,再列出该用户的记录(连接字符串在 App.config)
if (args.Length < 4)
{
    Console.WriteLine("usage: dotnet run --project example -- <siteid> <userid> <money> <remark>");
    return;
}
wap_myAccount_BLL bll = new wap_myAccount_BLL("ralnedexWAP_Check");
wap_myAccount_Model model = new wap_myAccount_Model();
// A malformed number throws FormatException here, before anything is written.
model.siteid = long.Parse(args[0]);
model.userid = long.Parse(args[1]);
model.money = decimal.Parse(args[2]);
model.remark = args[3];
model.addTime = DateTime.Now;
Console.WriteLine("new id: " + bll.Add(model));

string strWhere = "siteid=" + model.siteid + " and userid=" + model.userid;
Console.WriteLine("records of the user: " + bll.GetListCount(strWhere));
foreach (wap_myAccount_Model info in bll.GetListVo(10, 1, strWhere, "*", "id", 0, 1))
{
    Console.WriteLine(info.id + "  " + info.money + "  " + info.remark + "  " + info.addTime);
}
