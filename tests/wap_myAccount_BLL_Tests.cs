/*
 * xUnit tests of wap_myAccount_BLL against a server started once in the static constructor from
 * wap_myAccount.sql. Rows are never deleted between tests, so each test filters on its own siteid,
 * and the Add helper inserts a fixed record that varies only in siteid, money and HangBiaoShi.
 * Most assertions compare ids in an expected order, so they check ordering and paging as well as
 * membership.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BralaRia.ClassManager.BLL;
using BralaRia.ClassManager.Model;
using Xunit;

// 每个测试用自己的 siteid,经 wap_myAccount_BLL 访问测试自己启动的 SQL Server 替身
public class wap_myAccount_BLL_Tests
{
	/// <summary>
	/// Runs before any test instance exists, and so before any bll field is created; the config
	/// path has to be set first for ConfigurationManager to read this assembly's config.
	/// </summary>
	static wap_myAccount_BLL_Tests()
	{
		// dotnet test 下配置文件是 testhost 的:指向本测试的 App.config
		AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", typeof(wap_myAccount_BLL_Tests).Assembly.Location + ".config");
		SqlServerStandIn.Server.Start(14334, "wap_myAccount.sql");
	}

	private readonly wap_myAccount_BLL bll = new wap_myAccount_BLL("ralnedexWAP_Check");

	private wap_myAccount_Model Add(long siteid, decimal money, long HangBiaoShi)
	{
		wap_myAccount_Model model = new wap_myAccount_Model();
		model.siteid = siteid;
		model.userid = 7;
		model.book_classid = 3;
		model.toType = 2;
		model.money = money;
		model.remark = "充值 " + money;
		model.payTime = 20261213;
		model.addTime = new DateTime(2026, 12, 13, 10, 20, 30);
		model.HangBiaoShi = HangBiaoShi;
		model.id = bll.Add(model);
		return model;
	}

	/// <summary>
	/// Reads the id column of the first result table in row order, converting each value to long
	/// whatever numeric type came back.
	/// </summary>
	private static long[] Ids(DataSet ds)
	{
		return ds.Tables[0].Rows.Cast<DataRow>().Select(dr => Convert.ToInt64(dr["id"])).ToArray();
	}

	[Fact]
	public void Add_ReturnsNewId_GetModelReadsEveryField()
	{
		wap_myAccount_Model first = Add(1, 12.5m, 1);
		wap_myAccount_Model second = Add(1, -3m, 2);
		// Holds because xUnit runs the tests of one class one at a time, so no other insert lands
		// between these two.
		Assert.Equal(first.id + 1, second.id);
		wap_myAccount_Model read = bll.GetModel(second.id);
		// Compared as object arrays, so each field must come back with the right type as well:
		// siteid must read as 1L, not as int 1.
		Assert.Equal(new object[] { second.id, 1L, 7L, 3L, 2L, -3m, "充值 -3", 20261213L, second.addTime, 2L },
			new object[] { read.id, read.siteid, read.userid, read.book_classid, read.toType, read.money, read.remark, read.payTime, read.addTime, read.HangBiaoShi });
	}

	[Fact]
	public void Update_ChangesTheRecordOfThatIdOnly()
	{
		wap_myAccount_Model first = Add(2, 1m, 1);
		wap_myAccount_Model second = Add(2, 2m, 2);
		first.money = 99.25m;
		first.remark = "改";
		bll.Update(first);
		Assert.Equal(99.25m, bll.GetModel(first.id).money);
		Assert.Equal("改", bll.GetModel(first.id).remark);
		Assert.Equal(2m, bll.GetModel(second.id).money);
	}

	[Fact]
	public void Delete_RemovesThatRecord_GetModelOfMissingIdIsNull()
	{
		wap_myAccount_Model first = Add(3, 1m, 1);
		wap_myAccount_Model second = Add(3, 2m, 2);
		bll.Delete(first.id);
		Assert.Null(bll.GetModel(first.id));
		Assert.NotNull(bll.GetModel(second.id));
	}

	[Fact]
	public void GetListCount_GetList_GetAllList()
	{
		Add(4, 1m, 1);
		Add(4, 2m, 2);
		Assert.Equal(2, bll.GetListCount("siteid=4"));
		Assert.Equal(2, bll.GetList("siteid=4").Tables[0].Rows.Count);
		// Other tests add rows to the same table, so the full list is checked against the count
		// with an empty condition rather than against a fixed number.
		Assert.Equal(bll.GetListCount(""), bll.GetAllList().Tables[0].Rows.Count);
	}

	[Fact]
	public void GetListTop_TakesConditionAndOrder_TopZeroTakesAll()
	{
		wap_myAccount_Model a = Add(5, 1m, 1);
		wap_myAccount_Model b = Add(5, 3m, 2);
		wap_myAccount_Model c = Add(5, 2m, 3);
		Assert.Equal(new[] { b.id, c.id }, Ids(bll.GetList(2, "siteid=5", "money desc")));
		// Top 0 returns every matching row: ordered by money ascending that is a (1), c (2), b
		// (3).
		Assert.Equal(new[] { a.id, c.id, b.id }, Ids(bll.GetList(0, "siteid=5", "money")));
	}

	[Fact]
	public void GetListPage_OrdersByHangBiaoShi_BothOrders()
	{
		wap_myAccount_Model a = Add(6, 1m, 3);
		wap_myAccount_Model b = Add(6, 1m, 1);
		wap_myAccount_Model c = Add(6, 1m, 2);
		// Ordered by HangBiaoShi b=1, c=2, a=3: pages of two give b,c then a ascending, and a,c
		// first when descending.
		Assert.Equal(new[] { b.id, c.id }, Ids(bll.GetList(2, 1, 0, "siteid=6")));
		Assert.Equal(new[] { a.id }, Ids(bll.GetList(2, 2, 0, "siteid=6")));
		Assert.Equal(new[] { a.id, c.id }, Ids(bll.GetList(2, 1, 1, "siteid=6")));
	}

	[Fact]
	public void GetListPageOrder_ShowsChosenFieldsInChosenOrder()
	{
		wap_myAccount_Model a = Add(7, 5m, 1);
		wap_myAccount_Model b = Add(7, 9m, 2);
		wap_myAccount_Model c = Add(7, 7m, 3);
		DataSet ds = bll.GetList(2, 1, "siteid=7", "id,money", "money", 0, 1);
		Assert.Equal(new[] { "id", "money" }, ds.Tables[0].Columns.Cast<DataColumn>().Select(col => col.ColumnName));
		// Money descending is b (9), c (7), so a (5) is left alone on page 2.
		Assert.Equal(new[] { b.id, c.id }, Ids(ds));
		Assert.Equal(new[] { a.id }, Ids(bll.GetList(2, 2, "siteid=7", "id,money", "money", 0, 1)));
	}

	[Fact]
	public void GetListVo_ReturnsModels_EmptyPageIsNull()
	{
		wap_myAccount_Model a = Add(8, 5m, 1);
		wap_myAccount_Model b = Add(8, 6m, 2);
		List<wap_myAccount_Model> page = bll.GetListVo(10, 1, "siteid=8", "*", "id", 0, 1);
		Assert.Equal(new[] { b.id, a.id }, page.Select(m => m.id));
		Assert.Equal(new[] { 6m, 5m }, page.Select(m => m.money));
		Assert.Equal("充值 6", page[0].remark);
		Assert.Equal(new[] { 2L, 1L }, page.Select(m => m.HangBiaoShi));
		// Page 2 of ten rows with only two matching is empty and comes back as null, not as an
		// empty list.
		Assert.Null(bll.GetListVo(10, 2, "siteid=8", "*", "id", 0, 1));
	}

	[Fact]
	public void ConditionTheDatabaseRejects_IsSqlException()
	{
		// The unknown column is rejected by the database and surfaces through SqlClient as
		// SqlException.
		Assert.Throws<SqlException>(() => bll.GetListCount("nosuch=1"));
	}
}
