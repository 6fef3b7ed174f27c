-- wap_myAccount: the table and the two paging procedures that the DAL uses (Microsoft SQL Server)
create table wap_myAccount (
    id bigint identity(1,1) primary key,
    siteid bigint,
    userid bigint,
    book_classid bigint,
    toType int,
    money decimal(18,2),
    remark nvarchar(4000),
    payTime bigint,
    addTime datetime,
    HangBiaoShi int
)
GO
-- page @PageIndex (1-based) of @PageSize rows, the fields in @fldName, ordered by @OrderfldName
-- (descending when @OrderType <> 0), filtered by @strWhere when it is not empty (a condition without where)
create procedure UP_GetRecordByPageOrder
    @tblName varchar(255),
    @fldName varchar(1000),
    @OrderfldName varchar(255),
    @StatfldName varchar(255),
    @TotalCount int,
    @PageSize int,
    @PageIndex int,
    @IsReCount int,
    @OrderType bit,
    @strWhere varchar(2000)
as
begin
    declare @sql nvarchar(4000), @Skip int
    set @Skip = (@PageIndex - 1) * @PageSize
    set @sql = N'select ' + @fldName + N' from ' + @tblName
    if @strWhere <> '' set @sql = @sql + N' where ' + @strWhere
    set @sql = @sql + N' order by ' + @OrderfldName + case when @OrderType <> 0 then N' desc' else N' asc' end
        + N' offset @Skip rows fetch next @PageSize rows only'
    exec sp_executesql @sql, N'@Skip int, @PageSize int', @Skip, @PageSize
end
GO
-- the same page of all fields, ordered by @fldName
create procedure UP_GetRecordByPage
    @tblName varchar(255),
    @fldName varchar(255),
    @PageSize int,
    @PageIndex int,
    @IsReCount int,
    @OrderType bit,
    @strWhere varchar(2000)
as
    exec UP_GetRecordByPageOrder @tblName, '*', @fldName, '', 0, @PageSize, @PageIndex, @IsReCount, @OrderType, @strWhere
GO
